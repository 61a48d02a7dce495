using System;
using System.IO;

/// <summary>
/// The Player: starts scene 0 (or the index given first) and runs one typed command a line until quit, the end of the
/// input, or the game quits. Saves and preferences go to PLAYER_DATA (default: a folder in the user's data folder).
/// </summary>
public static class Program {
	public static int Main(string[] _args) {
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		string data = Environment.GetEnvironmentVariable("PLAYER_DATA");
		if (string.IsNullOrEmpty(data)) {
			data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "player-data");
		}
		Session session = new Session(data);
		Console.WriteLine("data folder: " + data + "  (type help for the commands)");
		session.Load(_args.Length > 0 ? int.Parse(_args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (!session.Run(line)) {
				break;
			}
		}
		return 0;
	}
}
