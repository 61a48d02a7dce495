// Stand-in for the game engine (Unity's scripting API): the part that the engine's player does. The host program
// (the Player, or a test) registers the scenes' builders and the prefabs, loads a scene, feeds input and calls
// Frame() once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int assetMode;
		internal static int building;
		private static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static int pendingScene = -1;
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static Dictionary<FieldInfo, object> initialStatics;

		/// <summary>
		/// Set when the game calls Application.Quit.
		/// </summary>
		public static bool quitRequested;

		/// <summary>
		/// Every line the game logged, for the host to read back.
		/// </summary>
		public static List<string> log = new List<string>();

		/// <summary>
		/// Exceptions thrown by scripts; the engine logs them and goes on.
		/// </summary>
		public static int exceptions;

		/// <summary>
		/// Controls drawn by OnGUI in the last frame: their screen rect (top-left origin) and label.
		/// </summary>
		public static List<KeyValuePair<Rect, string>> guiControls = new List<KeyValuePair<Rect, string>>();

		public static IEnumerable<GameObject> AllObjects {
			get { return objects.FindAll(go => !go.destroyed); }
		}

		public static int sceneIndex { get; private set; }

		/// <summary>
		/// A fresh world: no objects, time zero, cleared input, and every static field of the engine, the stand-ins and
		/// the game back at its first value (as in a new process). Scenes and prefabs are registered after it.
		/// </summary>
		public static void Reset(string _persistentDataPath) {
			if (initialStatics == null) {
				initialStatics = new Dictionary<FieldInfo, object>();
				foreach (FieldInfo f in GameStatics()) {
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle);
					initialStatics[f] = Copy(f.GetValue(null));
				}
			} else {
				foreach (KeyValuePair<FieldInfo, object> pair in initialStatics) {
					pair.Key.SetValue(null, Copy(pair.Value));
				}
			}
			Application.persistentDataPath = _persistentDataPath;
		}

		private static IEnumerable<FieldInfo> GameStatics() {
			foreach (string name in new string[] { "Stubs", "Part", "Example" }) {
				Assembly a;
				try {
					a = Assembly.Load(name);
				} catch (IOException) {
					continue;
				}
				foreach (Type t in a.GetTypes()) {
					if (t.IsGenericTypeDefinition) {
						continue;
					}
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsLiteral && !f.IsInitOnly && f.Name != "initialStatics") {
							yield return f;
						}
					}
				}
			}
		}

		private static object Copy(object _value) {
			if (_value is Array) {
				return ((Array)_value).Clone();
			}
			if (_value != null && _value.GetType().IsGenericType && _value.GetType().Namespace == "System.Collections.Generic") {
				return Activator.CreateInstance(_value.GetType(), _value);
			}
			return _value;
		}

		public static void RegisterScene(int _index, Action _builder) {
			scenes[_index] = _builder;
		}

		/// <summary>
		/// Builds a prefab that Resources.Load(_path) returns.
		/// </summary>
		public static void RegisterPrefab(string _path, Func<GameObject> _builder) {
			prefabs[_path] = MakeAsset(_builder);
		}

		/// <summary>
		/// Runs the builder in asset mode: what it makes is an asset (no life cycle, not in the scene).
		/// </summary>
		public static GameObject MakeAsset(Func<GameObject> _builder) {
			assetMode++;
			try {
				return _builder();
			} finally {
				assetMode--;
			}
		}

		/// <summary>
		/// Destroys what is not kept by DontDestroyOnLoad and builds the scene; Awake and OnEnable run once the whole
		/// scene is there.
		/// </summary>
		public static void LoadScene(int _index) {
			pendingScene = -1;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) {
					DestroyNow(go);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			sceneIndex = _index;
			int first = objects.Count;
			building++;
			try {
				scenes[_index]();
			} finally {
				building--;
			}
			foreach (GameObject go in objects.GetRange(first, objects.Count - first)) {
				if (go.transform.parent == null) {
					go.Refresh();
				}
			}
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, LateUpdate, OnGUI, destroys, end-of-frame coroutines, scene change.
		/// </summary>
		public static void Frame() {
			Time.Advance();
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Scripts()) {
				if (!mb.started && mb.isOn) {
					mb.started = true;
					Invoke(mb, "Start", null, false);
				}
			}
			Call("Update");
			ResumeCoroutines(false);
			Call("LateUpdate");
			guiControls.Clear();
			foreach (MonoBehaviour mb in Scripts()) {
				if (mb.isOn) {
					GUILayout.BeginArea();
					Invoke(mb, "OnGUI", null, false);
				}
			}
			// destroys take effect after the update loop, before WaitForEndOfFrame coroutines (as in the engine)
			foreach (Object o in destroyQueue.ToArray()) {
				DestroyNow(o);
			}
			destroyQueue.Clear();
			objects.RemoveAll(go => go.destroyed);
			ResumeCoroutines(true);
			Input.EndFrame();
			if (pendingScene >= 0) {
				LoadScene(pendingScene);
			}
		}

		/// <summary>
		/// Sends OnApplicationPause to every script, as when the phone sends the app to the background.
		/// </summary>
		public static void Pause(bool _paused) {
			foreach (MonoBehaviour mb in Scripts()) {
				if (mb.gameObject.activeInHierarchy) {
					Invoke(mb, "OnApplicationPause", _paused, false);
				}
			}
		}

		public static void SetMouse(Vector2 _position, bool _held) {
			Input.pendingMouse = _position;
			Input.pendingHeld = _held;
		}

		public static void SetTouches(Touch[] _touches) {
			Input.touches = _touches;
		}

		public static void PressKey(KeyCode _key) {
			Input.pendingKeys.Add(_key);
		}

		public static void TypeText(string _text) {
			GUILayout.typed = _text;
		}

		public static void SetReachability(NetworkReachability _reachability) {
			Application.internetReachability = _reachability;
		}

		private static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour && !go.destroyed) {
						all.Add((MonoBehaviour)c);
					}
				}
			}
			return all;
		}

		private static void Call(string _message) {
			foreach (MonoBehaviour mb in Scripts()) {
				if (mb.isOn && !mb.destroyed && mb.started) {
					Invoke(mb, _message, null, false);
				}
			}
		}

		private static void ResumeCoroutines(bool _endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!coroutines.Contains(c) || (c.waitFor is WaitForEndOfFrame) != _endOfFrame || (!_endOfFrame && c.frame == Time.frameCount)) {
					continue;
				}
				if (c.waitFor is WaitForSeconds && Time.time < c.resumeTime) {
					continue;
				}
				Step(c);
			}
		}

		/// <summary>
		/// Runs a coroutine up to its next yield, or ends it.
		/// </summary>
		internal static void Step(Coroutine _c) {
			bool more;
			try {
				more = _c.routine.MoveNext();
			} catch (Exception e) {
				Report(_c.owner, "coroutine", e);
				more = false;
			}
			if (!more) {
				coroutines.Remove(_c);
				return;
			}
			_c.waitFor = _c.routine.Current;
			_c.frame = Time.frameCount;
			if (_c.waitFor is WaitForSeconds) {
				_c.resumeTime = Time.time + ((WaitForSeconds)_c.waitFor).seconds;
			}
		}

		private static void DestroyNow(Object _o) {
			if (_o.destroyed) {
				return;
			}
			if (_o is GameObject) {
				GameObject go = (GameObject)_o;
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToArray()) {
					DestroyNow(c);
				}
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
				}
				go.destroyed = true;
				return;
			}
			Component comp = (Component)_o;
			if (comp is MonoBehaviour) {
				MonoBehaviour mb = (MonoBehaviour)comp;
				if (mb.isOn) {
					mb.isOn = false;
					Invoke(mb, "OnDisable", null, false);
				}
				if (mb.awoken) {
					Invoke(mb, "OnDestroy", null, false);
				}
				mb.StopAllCoroutines();
			}
			comp.destroyed = true;
			if (!(comp is Transform)) {
				comp.gameObject.components.Remove(comp);
			}
		}

		/// <summary>
		/// Calls a method by name, public or not, with no argument or with the given one. Returns whether there was one.
		/// Exceptions are logged, as the engine does.
		/// </summary>
		internal static bool Invoke(Component _target, string _method, object _value, bool _withArgument) {
			Type type = _target.GetType();
			string key = type.FullName + "." + _method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == _method && candidate.GetParameters().Length <= 1 && !candidate.IsGenericMethodDefinition) {
							m = candidate;
							break;
						}
					}
				}
				methods[key] = m;
			}
			if (m == null) {
				return false;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				if (_value == null || pt.IsInstanceOfType(_value)) {
					args[0] = _value;
				} else if (pt == typeof(GameObject) && _value is string) {
					args[0] = GameObject.Find((string)_value);
				} else if (_value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) {
					args[0] = Convert.ChangeType(_value, pt, System.Globalization.CultureInfo.InvariantCulture);
				} else {
					Debug.LogError("SendMessage " + _method + ": a " + _value.GetType().Name + " does not fit " + pt.Name);
					return true;
				}
				if (args[0] == null && pt.IsValueType) {
					args[0] = Activator.CreateInstance(pt);
				}
			}
			try {
				object result = m.Invoke(_target, args);
				if (result is IEnumerator && _target is MonoBehaviour) {
					((MonoBehaviour)_target).StartCoroutine((IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Report(_target, _method, e.InnerException);
			}
			return true;
		}

		private static void Report(Object _target, string _where, Exception _e) {
			exceptions++;
			Debug.LogError("exception in " + _target + "." + _where + ": " + _e);
		}

		internal static void Print(string _line) {
			log.Add(_line);
			Console.WriteLine(_line);
		}
	}
}
