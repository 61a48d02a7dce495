// Stand-in for the game engine (Unity's scripting API): components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type _type) {
			return gameObject.GetComponent(_type);
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public Component GetComponentInChildren(Type _type) {
			return gameObject.GetComponentInChildren(_type);
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool _includeInactive) {
			return gameObject.GetComponentsInChildren<T>(_includeInactive);
		}

		public Component[] GetComponentsInChildren(Type _type) {
			return gameObject.GetComponentsInChildren(_type);
		}

		public T GetComponentInParent<T>() {
			return gameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessage(_method, _value, _options);
		}

		public void SendMessage(string _method, SendMessageOptions _options) {
			gameObject.SendMessage(_method, null, _options);
		}

		public void SendMessageUpwards(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessageUpwards(_method, _value, _options);
		}

		public void BroadcastMessage(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			gameObject.BroadcastMessage(_method, _value, _options);
		}
	}

	public class Behaviour : Component {
		internal bool enabledField = true;

		public bool enabled {
			get { return enabledField; }
			set {
				enabledField = value;
				if (this is MonoBehaviour) {
					((MonoBehaviour)this).Sync();
				}
			}
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal float resumeTime;
		internal int frame;
	}

	/// <summary>
	/// Scripts. The life-cycle messages are found by reflection and called by the host's frame.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal bool isOn;

		internal void Sync() {
			if (destroyed || gameObject.isAsset || Host.building > 0) {
				return;
			}
			bool active = gameObject.activeInHierarchy;
			if (active && !awoken) {
				awoken = true;
				Host.Invoke(this, "Awake", null, false);
				active = gameObject.activeInHierarchy && !destroyed;
			}
			bool on = active && enabledField && awoken;
			if (on && !isOn) {
				isOn = true;
				Host.Invoke(this, "OnEnable", null, false);
			} else if (!on && isOn) {
				isOn = false;
				Host.Invoke(this, "OnDisable", null, false);
			}
			if (!active) {
				StopAllCoroutines();
			}
		}

		/// <summary>
		/// Runs the routine at once up to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator _routine) {
			// Unity refuses to start a coroutine on an inactive object and logs an error; this
			// stub starts it regardless.
			Coroutine c = new Coroutine();
			c.routine = _routine;
			c.owner = this;
			Host.coroutines.Add(c);
			Host.Step(c);
			return c;
		}

		public void StopAllCoroutines() {
			Host.coroutines.RemoveAll(c => c.owner == this);
		}

		public static void print(object _message) {
			Debug.Log(_message);
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			// There is no scale here, so world position ignores it, while Unity's includes the
			// parents' scale.
			get { return parentField == null ? localPosition : parentField.position + parentField.rotation * localPosition; }
			set { localPosition = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position); }
		}

		public Quaternion rotation {
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Setting it keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentField; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform _parent, bool _worldPositionStays = true) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentField != null) {
				parentField.children.Remove(this);
			}
			parentField = _parent;
			if (_parent != null) {
				_parent.children.Add(this);
			}
			if (_worldPositionStays) {
				position = p;
				rotation = r;
			}
			gameObject.Refresh();
		}

		public Transform root {
			get { return parentField == null ? this : parentField.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int _index) {
			return children[_index];
		}

		/// <summary>
		/// Moves in local space, as the engine's default.
		/// </summary>
		public void Translate(Vector3 _translation) {
			position += rotation * _translation;
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
	}
}
