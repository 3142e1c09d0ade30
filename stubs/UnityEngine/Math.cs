// Stand-in for the Unity engine (not Unity's code): the math types the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized
		{
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}

		public void Normalize() { this = normalized; }

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Rotates about z, then x, then y, as the engine does; angles in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static int seed
		{
			set => rng = new System.Random(value);
		}

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		/// <summary>The upper bound is included.</summary>
		public static float Range(float min, float max) => min + (float)(rng.NextDouble() * (max - min));
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color gray => grey;
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color cyan => new Color(0, 1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
