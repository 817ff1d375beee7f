// Stand-in for Unity's engine (UnityEngine, 4.x API): the value types and maths that the scripts in
// src/ call, and no more. Unity can't run here; see README.md.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		/// <summary>
		/// Prints two decimals; Unity 4's Vector3.ToString prints one (F1).
		/// </summary>
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	/// <summary>Rotations as unit quaternions; Euler angles in degrees, applied z, then x, then y.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			Func<float, float> s = a => (float)Math.Sin(a * Math.PI / 360), c = a => (float)Math.Cos(a * Math.PI / 360);
			return new Quaternion(0, s(y), 0, c(y)) * new Quaternion(s(x), 0, 0, c(x)) * new Quaternion(0, 0, s(z), c(z));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
				Func<double, float> deg = a => (float)((a * 180 / Math.PI % 360 + 360) % 360);
				return new Vector3(deg(Math.Asin(Math.Max(-1, Math.Min(1, -f.y)))), deg(Math.Atan2(f.x, f.z)), deg(Math.Atan2(r.y, u.y)));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(q x v) + 2 q x (q x v)
			var t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>+Z along forward, +Y as near world up as it can be.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			return Euler((float)(Math.Asin(-f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Clamp(float v, float min, float max) { return Math.Max(min, Math.Min(max, v)); }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		/// <summary>2-D gradient noise: a hashed unit gradient at each whole point, blended smoothly; about 0 to 1.</summary>
		public static float PerlinNoise(float x, float y)
		{
			int i = (int)Math.Floor(x), j = (int)Math.Floor(y);
			float fx = x - i, fy = y - j;
			Func<int, int, float, float, float> grad = (gx, gy, dx, dy) =>
			{
				var h = (uint)(gx * 374761393 + gy * 668265263);
				h = (h ^ (h >> 13)) * 1274126177;
				var angle = (h ^ (h >> 16)) % 6283 / 1000.0;
				return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
			};
			Func<float, float> fade = t => t * t * t * (t * (t * 6 - 15) + 10);
			float a = grad(i, j, fx, fy), b = grad(i + 1, j, fx - 1, fy), c = grad(i, j + 1, fx, fy - 1), d = grad(i + 1, j + 1, fx - 1, fy - 1);
			float u = fade(fx), v = fade(fy);
			return 0.5f + (a + (b - a) * u + (c - a + (a - b + d - c) * u) * v) * 0.7071f;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		/// <summary>Sets the generator's seed, so that a run can be repeated.</summary>
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static float value { get { return generator.Next(0, 16777217) / 16777216f; } }
	}
}
