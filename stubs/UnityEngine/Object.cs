// Stand-in for the game engine (Unity's scripting API), which cannot be had here. It keeps the engine's object model
// and life cycle so that the project's code runs unchanged; it draws nothing. The host (the Player or a test) drives
// it through UnityEngine.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null, as in the engine.
	/// </summary>
	public class Object {
		internal bool destroyed;
		private string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object _a, Object _b) {
			bool aNull = (object)_a == null || _a.destroyed;
			bool bNull = (object)_b == null || _b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b) {
			return !(_a == _b);
		}

		public override bool Equals(object _other) {
			return _other is Object && this == (Object)_other;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object _original) {
			return Instantiate(_original, null);
		}

		public static Object Instantiate(Object _original, Transform _parent) {
			GameObject source = _original is Component ? ((Component)_original).gameObject : (GameObject)_original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneHierarchy(source, map);
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			if (_parent != null) {
				copy.transform.SetParent(_parent, false);
			}
			copy.Refresh();
			return (Object)map[_original];
		}

		public static T Instantiate<T>(T _original) where T : Object {
			return (T)Instantiate((Object)_original, null);
		}

		public static T Instantiate<T>(T _original, Transform _parent) where T : Object {
			return (T)Instantiate((Object)_original, _parent);
		}

		private static GameObject CloneHierarchy(GameObject _source, Dictionary<object, object> _map) {
			GameObject copy = new GameObject(_source.name);
			copy.SetActiveSilently(_source.activeSelf);
			copy.layer = _source.layer;
			copy.transform.localPosition = _source.transform.localPosition;
			copy.transform.localRotation = _source.transform.localRotation;
			_map[_source] = copy;
			_map[_source.transform] = copy.transform;
			foreach (Component c in _source.components) {
				if (c is Transform) {
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				if (c is Behaviour) {
					((Behaviour)cc).enabledField = ((Behaviour)c).enabledField;
				}
				_map[c] = cc;
			}
			foreach (Transform child in _source.transform.children) {
				GameObject childCopy = CloneHierarchy(child.gameObject, _map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields the engine would serialize: public or [SerializeField], not static. References into the
		/// copied hierarchy are pointed at the copies.
		/// </summary>
		private static void CopyFields(object _from, object _to, Dictionary<object, object> _map) {
			for (Type t = _from.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						continue;
					}
					f.SetValue(_to, CopyValue(f.GetValue(_from), _map));
				}
			}
		}

		private static object CopyValue(object _value, Dictionary<object, object> _map) {
			if (_value == null || _value is string || _value.GetType().IsValueType) {
				return _value;
			}
			if (_value is Object) {
				object mapped;
				return _map.TryGetValue(_value, out mapped) ? mapped : _value;
			}
			if (_value is Array) {
				Array a = (Array)_value;
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					copy.SetValue(CopyValue(a.GetValue(i), _map), i);
				}
				return copy;
			}
			if (_value is IList && _value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(_value.GetType());
				foreach (object o in (IList)_value) {
					copy.Add(CopyValue(o, _map));
				}
				return copy;
			}
			if (_value.GetType().IsSerializable) {
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(_value.GetType());
				for (Type t = _value.GetType(); t != null && t != typeof(object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(copy, CopyValue(f.GetValue(_value), _map));
					}
				}
				return copy;
			}
			return _value;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object _obj) {
			if ((object)_obj != null) {
				Host.destroyQueue.Add(_obj);
			}
		}

		public static void DontDestroyOnLoad(Object _obj) {
			GameObject go = _obj is Component ? ((Component)_obj).gameObject : (GameObject)_obj;
			// Marks the root of whatever hierarchy the object sits in. Unity keeps only root
			// GameObjects this way: given a child, it warns and keeps nothing.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type _type) {
			Object[] all = FindObjectsOfType(_type);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Active objects only; the array's element type is the asked type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type _type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray()) {
				if (!go.destroyed && go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (_type.IsInstanceOfType(c)) {
							found.Add(c);
						}
					}
				}
			}
			Array result = Array.CreateInstance(_type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}
	}

	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type argument is ignored, so nothing extra is added when the component is attached.
		/// Unity adds the required component to the GameObject automatically.
		/// </summary>
		public RequireComponent(Type _type) {
		}
	}
}
