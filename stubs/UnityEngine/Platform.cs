// Stand-in for the game engine (Unity's scripting API): the platform services. The host sets what the device would:
// screen size, reachability, input, the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public enum NetworkReachability {
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum AndroidActivityIndicatorStyle {
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode {
		None = 0,
		Escape = 27,
		Menu = 319
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// A device build: not the editor.
	/// </summary>
	public static class Application {
		public static bool isEditor { get { return false; } }
		public static string version = "1.0";
		public static string persistentDataPath = Path.GetTempPath();
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;

		public static string dataPath {
			get { return AppContext.BaseDirectory; }
		}

		/// <summary>
		/// Only logs the address in this stub. Unity's OpenURL hands the address to the system to
		/// open.
		/// </summary>
		public static void OpenURL(string _url) {
			Debug.Log("[Application] open URL: " + _url);
		}

		/// <summary>
		/// Only logs and sets Host.quitRequested in this stub. Unity's Quit closes the player
		/// application.
		/// </summary>
		public static void Quit() {
			Debug.Log("[Application] quit");
			Host.quitRequested = true;
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class SystemInfo {
		/// <summary>
		/// The machine's memory in MB; the host may set another.
		/// </summary>
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
	}

	public static class QualitySettings {
		public static string[] names = { "low", "medium", "high" };
		private static int level = 2;

		public static void SetQualityLevel(int _index) {
			level = _index;
		}

		public static int GetQualityLevel() {
			return level;
		}
	}

	/// <summary>
	/// Kept in a file in persistentDataPath, so values survive a restart.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;

		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string _key) {
			return Values.ContainsKey(_key);
		}

		public static int GetInt(string _key, int _default = 0) {
			string v;
			return Values.TryGetValue(_key, out v) ? int.Parse(v) : _default;
		}

		public static void SetInt(string _key, int _value) {
			Values[_key] = _value.ToString();
			// Writes the whole file on every SetInt in this stub. Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>
	/// Prefabs the host registered, else files under the game's Resources folder (text files as TextAsset).
	/// </summary>
	public static class Resources {
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string _path) {
			Object prefab;
			if (Host.prefabs.TryGetValue(_path, out prefab)) {
				return prefab;
			}
			string dir = Path.GetDirectoryName(Path.Combine(folder, _path));
			if (Directory.Exists(dir)) {
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(_path) + ".*")) {
					TextAsset asset = new TextAsset(File.ReadAllBytes(file));
					asset.name = Path.GetFileName(_path);
					return asset;
				}
			}
			return null;
		}

		public static T Load<T>(string _path) where T : Object {
			return Load(_path) as T;
		}
	}

	/// <summary>
	/// Game time advances by a fixed step each frame.
	/// </summary>
	public static class Time {
		/// <summary>
		/// Each frame advances by this fixed step times timeScale, not by the real elapsed time
		/// that Unity's deltaTime measures. So waiting 1.5 seconds takes 45 frames.
		/// </summary>
		public const float step = 1f / 30f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		private static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static float realtimeSinceStartup {
			get { return (float)clock.Elapsed.TotalSeconds; }
		}

		internal static void Advance() {
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
	}

	/// <summary>
	/// What the host set for this frame.
	/// </summary>
	public static class Input {
		internal static Vector2 pendingMouse;
		internal static bool pendingHeld;
		internal static List<KeyCode> pendingKeys = new List<KeyCode>();
		private static List<KeyCode> keysDown = new List<KeyCode>();
		private static bool held;
		private static bool down;
		private static bool up;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches = new Touch[0];

		internal static void BeginFrame() {
			mousePosition = pendingMouse;
			down = pendingHeld && !held;
			up = !pendingHeld && held;
			held = pendingHeld;
			keysDown = new List<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void EndFrame() {
			keysDown.Clear();
		}

		public static bool GetKeyDown(KeyCode _key) {
			return keysDown.Contains(_key);
		}

		/// <summary>
		/// Only button 0 is tracked here, so any other button reads false. Unity also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int _button) {
			return _button == 0 && held;
		}

		public static bool GetMouseButtonDown(int _button) {
			return _button == 0 && down;
		}

		public static bool GetMouseButtonUp(int _button) {
			return _button == 0 && up;
		}
	}

	/// <summary>
	/// Writes to standard output; warnings and errors are marked.
	/// </summary>
	public static class Debug {
		public static void Log(object _message) {
			Host.Print("" + _message);
		}

		public static void LogWarning(object _message) {
			Host.Print("WARNING: " + _message);
		}

		public static void LogError(object _message) {
			Host.Print("ERROR: " + _message);
		}
	}

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle _style) {
			Debug.Log("[Handheld] activity indicator style " + _style);
		}

		public static void StartActivityIndicator() {
			Debug.Log("[Handheld] activity indicator on");
		}

		public static void StopActivityIndicator() {
			Debug.Log("[Handheld] activity indicator off");
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float _seconds) {
			seconds = _seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>
	/// Immediate-mode controls: a control is hit when the host's tap is released inside its rect (top-left origin).
	/// </summary>
	public static class GUI {
		public static bool Button(Rect _rect, string _text) {
			Host.guiControls.Add(new KeyValuePair<Rect, string>(_rect, _text));
			Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonUp(0) && _rect.Contains(p);
		}
	}

	/// <summary>
	/// Controls stacked from the top-left corner; a text field takes the text the host typed.
	/// </summary>
	public static class GUILayout {
		internal static string typed;
		private static float y;

		internal static void BeginArea() {
			y = 10;
		}

		private static Rect Next() {
			// Every control gets the same 300 by 30 rect, placed 35 apart down the column. Unity's
			// layout sizes each control to its content.
			Rect r = new Rect(10, y, 300, 30);
			y += 35;
			return r;
		}

		public static void Label(string _text) {
			Host.guiControls.Add(new KeyValuePair<Rect, string>(Next(), _text));
		}

		public static string TextField(string _text) {
			if (typed != null) {
				_text = typed;
				typed = null;
			}
			Host.guiControls.Add(new KeyValuePair<Rect, string>(Next(), "[" + _text + "]"));
			return _text;
		}

		public static bool Button(string _text) {
			return GUI.Button(Next(), _text);
		}

		public static void Space(float _pixels) {
			y += _pixels;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadScene(int _index) {
			Debug.Log("[SceneManager] load scene " + _index);
			Host.pendingScene = _index;
		}
	}
}
