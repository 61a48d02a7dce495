using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Reads and writes save games as JSON files (public fields) in the persistent data folder.
/// </summary>
public static class SaveGameManager
{
	private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static bool Exists(string _fileName)
	{
		return File.Exists(GetPath(_fileName));
	}

	/// <summary>
	/// Returns null when the file does not exist.
	/// </summary>
	public static object LoadSaveGame(string _fileName, System.Type _type)
	{
		if (!Exists(_fileName)) {
			return null;
		}
		return JsonSerializer.Deserialize(File.ReadAllText(GetPath(_fileName)), _type, options);
	}

	public static void WriteSaveGame(object _data, string _fileName)
	{
		File.WriteAllText(GetPath(_fileName), JsonSerializer.Serialize(_data, _data.GetType(), options));
	}

	private static string GetPath(string _fileName)
	{
		return Path.Combine(Application.persistentDataPath, _fileName);
	}
}
