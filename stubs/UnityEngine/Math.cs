// Stand-in of the Unity engine: vector and rotation math (Unity's left-handed, y-up conventions).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + F(x) + ", " + F(y) + ")"; }
		static string F(float f) { return (Math.Abs(f) < 0.005f ? 0 : f).ToString("0.00", CultureInfo.InvariantCulture); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float this[int i] {
			// Any index other than 0 or 1 reads and writes z here, whereas Unity throws for an
			// index outside 0 to 2.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return "(" + F(x) + ", " + F(y) + ", " + F(z) + ")"; }
		static string F(float f) { return (Math.Abs(f) < 0.005f ? 0 : f).ToString("0.00", CultureInfo.InvariantCulture); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		// Unity turns about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				double sx = 2.0 * (w * x - y * z), a = 2.0 * (w * y + x * z), b = 1 - 2.0 * (x * x + y * y);
				double ex = Math.Atan2(sx, Math.Sqrt(a * a + b * b));
				double ey = Math.Atan2(a, b);
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(double r) { double d = r * 180 / Math.PI % 360; if (d < 0) d += 360; if (d > 359.9995) d = 0; return (float)d; }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude < 1e-6f) return identity;
			double yaw = Math.Atan2(f.x, f.z) * 180 / Math.PI;
			double pitch = -Math.Asin(Math.Max(-1, Math.Min(1, f.y))) * 180 / Math.PI;
			return Euler((float)pitch, (float)yaw, 0);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public override string ToString() { return eulerAngles.ToString(); }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Lerp(float a, float b, float t) { t = Math.Max(0, Math.Min(1, t)); return a + (b - a) * t; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b)
		{
			// Boxes up to 1e-4 apart on an axis still count as touching here; Unity's test has no
			// such margin.
			for (int i = 0; i < 3; i++)
				if (min[i] > b.max[i] + 1e-4f || b.min[i] > max[i] + 1e-4f) return false;
			return true;
		}
	}
}
