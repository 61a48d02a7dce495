// Stand-in for the game engine (Unity's scripting API): camera projections, box-collider raycasts and the plain
// components that the game switches on and off (renderers, particles, sounds, fonts, legacy GUI). Nothing is drawn
// or heard: sounds print what they play.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
	/// <summary>
	/// A perspective camera.
	/// </summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera main {
			// Returns the first Camera found, whatever its tag. Unity's Camera.main returns the
			// first enabled camera tagged MainCamera.
			get { return (Camera)FindObjectOfType(typeof(Camera)); }
		}

		private float TanHalf {
			get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
		}

		private float Aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 WorldToViewportPoint(Vector3 _world) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (_world - transform.position);
			return new Vector3(0.5f + local.x / (local.z * TanHalf * Aspect) / 2, 0.5f + local.y / (local.z * TanHalf) / 2, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 _world) {
			Vector3 v = WorldToViewportPoint(_world);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 _screen) {
			return new Vector3(_screen.x / Screen.width, _screen.y / Screen.height, _screen.z);
		}

		public Ray ScreenPointToRay(Vector3 _screen) {
			Vector3 v = ScreenToViewportPoint(_screen);
			Vector3 local = new Vector3((2 * v.x - 1) * TanHalf * Aspect, (2 * v.y - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest active, enabled box collider on a layer in the mask.
		/// </summary>
		public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask) {
			_hit = new RaycastHit();
			float best = _maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider))) {
				float d;
				if (box.enabled && (_layerMask & (1 << box.gameObject.layer)) != 0 && box.Intersect(_ray, out d) && d <= best) {
					best = d;
					_hit.collider = box;
					_hit.distance = d;
					_hit.point = _ray.GetPoint(d);
				}
			}
			return _hit.collider != null;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// A box around center with the given size, turned with its object.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal bool Intersect(Ray _ray, out float _distance) {
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (_ray.origin - transform.position) - center;
			Vector3 d = inv * _ray.direction;
			float near = float.MinValue;
			float far = float.MaxValue;
			float[] os = { o.x, o.y, o.z };
			float[] ds = { d.x, d.y, d.z };
			float[] half = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-7f) {
					if (Math.Abs(os[i]) > half[i]) {
						_distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (-half[i] - os[i]) / ds[i];
				float t2 = (half[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray that starts inside the box hits it at distance 0 here. Unity's raycasts do not
			// report colliders that contain the ray's origin.
			_distance = Math.Max(near, 0);
			return near <= far && far >= 0;
		}

		/// <summary>
		/// The closest point to _point inside the box's world-aligned bounds.
		/// </summary>
		public Vector3 ClosestPointOnBounds(Vector3 _point) {
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 c = transform.position + transform.rotation * (center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
			return new Vector3(Mathf.Clamp(_point.x, min.x, max.x), Mathf.Clamp(_point.y, min.y, max.y), Mathf.Clamp(_point.z, min.z, max.z));
		}
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	/// <summary>
	/// Emitted particles live one second.
	/// </summary>
	public class ParticleSystem : Component {
		public const float lifetime = 1f;
		/// <summary>
		/// Never read in this stub, so nothing is emitted over time. In Unity the emission rate
		/// spawns particles continuously while the system plays.
		/// </summary>
		public float emissionRate;
		private List<float> births = new List<float>();

		public void Emit(int _count) {
			for (int i = 0; i < _count; i++) {
				births.Add(Time.time);
			}
		}

		public bool IsAlive() {
			births.RemoveAll(t => Time.time - t >= lifetime);
			return births.Count > 0;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string _name) {
			name = _name;
		}
	}

	/// <summary>
	/// Plays nothing; prints what it would play.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			// Stays true until Stop is called, even for a non-looping clip. In Unity isPlaying
			// turns false once such a clip ends.
			isPlaying = true;
			Debug.Log("[sound] play " + (clip != null ? clip.name : "nothing") + " on " + name);
		}

		public void Stop() {
			if (isPlaying) {
				Debug.Log("[sound] stop " + (clip != null ? clip.name : "nothing") + " on " + name);
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip _clip) {
			Debug.Log("[sound] play once " + (_clip != null ? _clip.name : "nothing") + " on " + name);
		}
	}

	public class Font : Object {
		/// <summary>
		/// The characters requested so far.
		/// </summary>
		public string characters = "";

		public Font(string _name) {
			name = _name;
		}

		public void RequestCharactersInTexture(string _characters) {
			StringBuilder sb = new StringBuilder(characters);
			foreach (char c in _characters) {
				if (sb.ToString().IndexOf(c) < 0) {
					sb.Append(c);
				}
			}
			characters = sb.ToString();
		}
	}

	public class TextAsset : Object {
		public byte[] bytes { get; private set; }

		public TextAsset(byte[] _bytes) {
			bytes = _bytes;
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}

	public class GUITexture : Behaviour {
	}

	public class GUIText : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
