// Stand-in for the game engine (Unity's scripting API): game objects, their components and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keepOnLoad;
		private bool active = true;

		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string _name, params Type[] _components) {
			name = _name;
			isAsset = Host.assetMode > 0;
			if (!isAsset) {
				Host.objects.Add(this);
			}
			Type transformType = Array.IndexOf(_components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform);
			transform = (Transform)Activator.CreateInstance(transformType);
			Attach(transform);
			foreach (Type t in _components) {
				if (t != transformType) {
					AddComponent(t);
				}
			}
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool _value) {
			if (active == _value) {
				return;
			}
			active = _value;
			Refresh();
		}

		internal void SetActiveSilently(bool _value) {
			active = _value;
		}

		internal void Attach(Component _c) {
			_c.gameObject = this;
			components.Add(_c);
		}

		/// <summary>
		/// Brings the life cycle of this object and everything below it in line with its state.
		/// </summary>
		internal void Refresh() {
			if (isAsset || destroyed || Host.building > 0) {
				return;
			}
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Sync();
				}
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Refresh();
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type _type) {
			Component c = (Component)Activator.CreateInstance(_type, true);
			Attach(c);
			FillSerializedFields(c);
			if (c is MonoBehaviour) {
				((MonoBehaviour)c).Sync();
			}
			return c;
		}

		/// <summary>
		/// As the engine's serializer does, a new script's serialized fields of plain types are never null: strings,
		/// lists, arrays and serializable classes start empty.
		/// </summary>
		private static void FillSerializedFields(Component _c) {
			for (Type t = _c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					// Unlike Unity's serializer, readonly and [NonSerialized] fields are filled
					// too, and null fields inside a newly made class stay null.
					if (f.GetValue(_c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || typeof(Object).IsAssignableFrom(ft)) {
						continue;
					}
					if (ft == typeof(string)) {
						f.SetValue(_c, "");
					} else if (ft.IsArray) {
						f.SetValue(_c, Array.CreateInstance(ft.GetElementType(), 0));
					} else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) || (ft.IsClass && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null)) {
						f.SetValue(_c, Activator.CreateInstance(ft));
					}
				}
			}
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type _type) {
			foreach (Component c in components) {
				if (_type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() {
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type _type) {
			Component[] all = GetComponentsInChildren(_type);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool _includeInactive) {
			List<Component> found = new List<Component>();
			Collect(typeof(T), _includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++) {
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		public Component[] GetComponentsInChildren(Type _type) {
			return GetComponentsInChildren(_type, false);
		}

		public Component[] GetComponentsInChildren(Type _type, bool _includeInactive) {
			List<Component> found = new List<Component>();
			Collect(_type, _includeInactive, found);
			return found.ToArray();
		}

		/// <summary>
		/// Inactive parents and the object itself are searched too, while Unity's default skips
		/// inactive objects.
		/// </summary>
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		private void Collect(Type _type, bool _includeInactive, List<Component> _found) {
			if (!_includeInactive && !(isAsset ? active : activeInHierarchy)) {
				return;
			}
			foreach (Component c in components) {
				if (_type.IsInstanceOfType(c) && !c.destroyed) {
					_found.Add(c);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Collect(_type, _includeInactive, _found);
			}
		}

		public void SendMessage(string _method) {
			SendMessage(_method, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string _method, SendMessageOptions _options) {
			SendMessage(_method, null, _options);
		}

		public void SendMessage(string _method, object _value) {
			SendMessage(_method, _value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Calls the method of that name on every script of this object, public or not. Inactive objects get no
		/// messages.
		/// </summary>
		public void SendMessage(string _method, object _value, SendMessageOptions _options) {
			if (!Deliver(_method, _value) && _options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + _method + " has no receiver!");
			}
		}

		public void SendMessageUpwards(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) {
				received |= t.gameObject.Deliver(_method, _value);
			}
			if (!received && _options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessageUpwards " + _method + " has no receiver!");
			}
		}

		public void BroadcastMessage(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.BroadcastMessage(_method, _value, SendMessageOptions.DontRequireReceiver);
			}
			// No receiver logs nothing here, whatever _options says; Unity logs an error under
			// RequireReceiver.
			Deliver(_method, _value);
		}

		private bool Deliver(string _method, object _value) {
			if (!activeInHierarchy) {
				return false;
			}
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					received |= Host.Invoke(c, _method, _value, true);
				}
			}
			return received;
		}

		public static GameObject Find(string _name) {
			foreach (GameObject go in Host.objects) {
				// Only whole names match; Unity's Find also takes paths such as Parent/Child.
				if (go.name == _name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}
}
