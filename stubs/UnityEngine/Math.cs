// Stand-in for the game engine (Unity's scripting API): maths in the engine's conventions (left-handed, y up, Euler
// angles in degrees applied in Z, X, Y order).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float _x, float _y) {
			x = _x;
			y = _y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

		public static float Distance(Vector2 _a, Vector2 _b) { return (_a - _b).magnitude; }
		public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t) { return _a + (_b - _a) * Mathf.Clamp01(_t); }
		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator *(Vector2 _a, float _f) { return new Vector2(_a.x * _f, _a.y * _f); }
		public static Vector2 operator /(Vector2 _a, float _f) { return new Vector2(_a.x / _f, _a.y / _f); }
		public static bool operator ==(Vector2 _a, Vector2 _b) { return (_a - _b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public override bool Equals(object _o) { return _o is Vector2 && this == (Vector2)_o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Distance(Vector3 _a, Vector3 _b) { return (_a - _b).magnitude; }

		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) {
			_t = Mathf.Clamp01(_t);
			return _a + (_b - _a) * _t;
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }
		public static Vector3 operator *(float _f, Vector3 _a) { return _a * _f; }
		public static Vector3 operator /(Vector3 _a, float _f) { return new Vector3(_a.x / _f, _a.y / _f, _a.z / _f); }
		public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return _o is Vector3 && this == (Vector3)_o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float _x, float _y, float _z, float _w) {
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		private static Quaternion AngleAxis(float _degrees, float _ax, float _ay, float _az) {
			float half = _degrees * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half);
			return new Quaternion(_ax * s, _ay * s, _az * s, (float)Math.Cos(half));
		}

		/// <summary>
		/// Rotates z degrees around z, then x around x, then y around y.
		/// </summary>
		public static Quaternion Euler(float _x, float _y, float _z) {
			return AngleAxis(_y, 0, 1, 0) * AngleAxis(_x, 1, 0, 0) * AngleAxis(_z, 0, 0, 1);
		}

		public static Quaternion Euler(Vector3 _euler) {
			return Euler(_euler.x, _euler.y, _euler.z);
		}

		public Vector3 eulerAngles {
			get {
				float sinX = 2 * (w * x - y * z);
				float ex = Math.Abs(sinX) >= 1 ? 90f * Math.Sign(sinX) : (float)Math.Asin(sinX) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set { this = Euler(value); }
		}

		private static float Wrap(float _degrees) {
			float d = _degrees % 360f;
			return d < 0 ? d + 360f : d;
		}

		public static Quaternion Inverse(Quaternion _q) {
			return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
		}

		/// <summary>
		/// Normalised linear interpolation, t clamped to 0..1.
		/// </summary>
		public static Quaternion Lerp(Quaternion _a, Quaternion _b, float _t) {
			_t = Mathf.Clamp01(_t);
			float sign = _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(_a.x + (sign * _b.x - _a.x) * _t, _a.y + (sign * _b.y - _a.y) * _t, _a.z + (sign * _b.z - _a.z) * _t, _a.w + (sign * _b.w - _a.w) * _t);
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b) {
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
				_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v) {
			Quaternion r = _q * new Quaternion(_v.x, _v.y, _v.z, 0) * Inverse(_q);
			return new Vector3(r.x, r.y, r.z);
		}

		public override string ToString() { return eulerAngles.ToString(); }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float _f) { return Math.Abs(_f); }
		public static float Clamp(float _v, float _min, float _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static int Clamp(int _v, int _min, int _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static float Clamp01(float _v) { return Clamp(_v, 0f, 1f); }
		public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
		public static int Max(int _a, int _b) { return Math.Max(_a, _b); }
		public static float Min(float _a, float _b) { return Math.Min(_a, _b); }
		public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
		public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
		public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _r, float _g, float _b, float _a = 1f) {
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color Lerp(Color _a, Color _b, float _t) {
			_t = Mathf.Clamp01(_t);
			return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
		}

		/// <summary>
		/// Prints two decimals per channel, whereas Unity's Color.ToString prints three, so logged
		/// colours read differently from the engine's output.
		/// </summary>
		public override string ToString() { return "RGBA(" + r.ToString("F2") + ", " + g.ToString("F2") + ", " + b.ToString("F2") + ", " + a.ToString("F2") + ")"; }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float _x, float _y, float _width, float _height) {
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains(Vector2 _point) {
			return _point.x >= x && _point.x < x + width && _point.y >= y && _point.y < y + height;
		}

		/// <summary>
		/// Rounds every value to a whole number, whereas Unity's Rect.ToString shows two decimals.
		/// </summary>
		public override string ToString() { return "(x:" + x.ToString("F0") + ", y:" + y.ToString("F0") + ", width:" + width.ToString("F0") + ", height:" + height.ToString("F0") + ")"; }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 _origin, Vector3 _direction) {
			origin = _origin;
			direction = _direction.normalized;
		}

		public Vector3 GetPoint(float _distance) {
			return origin + direction * _distance;
		}
	}
}
