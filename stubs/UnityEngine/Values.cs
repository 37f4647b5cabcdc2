// Stand-in for the Unity engine (Unity 4 shapes): vectors, rotations, colours, rects, bounds, rays, touches, Mathf, enums.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float this[int index]
		{
			get { return index == 0 ? x : index == 1 ? y : throw new IndexOutOfRangeException(); }
			set { if (index == 0) x = value; else if (index == 1) y = value; else throw new IndexOutOfRangeException(); }
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 lhs, Vector2 rhs) { float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y; return dx * dx + dy * dy < 9.99999944E-11f; }
		public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		/// <summary>
		/// Only a getter here; Unity's Vector3 indexer can also set x, y and z.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : throw new IndexOutOfRangeException(); } }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Unscale(Vector3 a, Vector3 b) { return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z); }
		internal static Vector3 Abs(Vector3 a) { return new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 lhs, Vector3 rhs) { return (lhs - rhs).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// These components are internal in this stub, while Unity makes x, y, z and w public.
		/// </summary>
		internal float x, y, z, w;

		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		internal static readonly Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Mul(AngleAxis(y, new Vector3(0f, 1f, 0f)), Mul(AngleAxis(x, new Vector3(1f, 0f, 0f)), AngleAxis(z, new Vector3(0f, 0f, 1f))));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		// Degrees in 0..360, for the same z-x-y order.
		public Vector3 eulerAngles
		{
			// Only a getter here, whereas Unity's eulerAngles can also be set.
			get
			{
				double m12 = 2.0 * (y * z - w * x), m02 = 2.0 * (x * z + w * y), m22 = 1.0 - 2.0 * (x * x + y * y);
				double m10 = 2.0 * (x * y + w * z), m11 = 1.0 - 2.0 * (x * x + z * z);
				double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12))), ey, ez;
				if (Math.Abs(m12) < 0.99999) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
				else { ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z)); ez = 0.0; }
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}

		static float Deg(double r) { float d = (float)(r * 180.0 / Math.PI) % 360f; return d < 0f ? d + 360f : d; }

		public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			float s = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w < 0f ? -1f : 1f;
			Quaternion q = new Quaternion(from.x + (s * to.x - from.x) * t, from.y + (s * to.y - from.y) * t, from.z + (s * to.z - from.z) * t, from.w + (s * to.w - from.w) * t);
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Quaternion r = Mul(Mul(rotation, new Quaternion(point.x, point.y, point.z, 0f)), Inverse(rotation));
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		internal float r, g, b;
		public float a;

		/// <summary>
		/// The constructor and r, g, b are internal here; Unity's Color makes them public.
		/// </summary>
		internal Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		float left, top;
		internal float width, height;

		public Rect(float left, float top, float width, float height) { this.left = left; this.top = top; this.width = width; this.height = height; }

		public float x { get { return left; } }
		public float y { get { return top; } }
		internal bool Contains(Vector2 p) { return p.x >= left && p.x < left + width && p.y >= top && p.y < top + height; }
	}

	public struct Bounds
	{
		internal Vector3 center;
		Vector3 boxSize;

		internal Bounds(Vector3 center, Vector3 size) { this.center = center; boxSize = size; }

		/// <summary>
		/// Read-only here; Unity's Bounds.size can also be set.
		/// </summary>
		public Vector3 size { get { return boxSize; } }
	}

	public struct Ray
	{
		internal Vector3 origin, direction;

		/// <summary>
		/// The direction is stored as given, while Unity's Ray constructor normalizes it, so a stub
		/// ray keeps the length of its direction.
		/// </summary>
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;

		public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		/// <summary>
		/// Internal here; Unity's Mathf.Clamp01 is public.
		/// </summary>
		internal static float Clamp01(float t) { return t < 0f ? 0f : t > 1f ? 1f : t; }
	}

	public enum KeyCode
	{
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}
}
