// Stands in for the Unity engine (Unity 4 API), which can't be had here: vectors, rotations, colours
// and the maths the game's scripts call.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		/// <summary>
		/// Any index other than 0 or 1 gives z here, where Unity throws; there is also no setter.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// Only an exact zero length gives zero here; Unity also gives zero for lengths below
		/// 0.00001.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	}

	/// <summary>A rotation kept as the Euler angles that made it.</summary>
	public struct Quaternion {
		Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { euler = new Vector3(x, y, z) }; }
		public Vector3 eulerAngles { get { return euler; } }

		/// <summary>Turns v about z, then x, then y, as Unity does: y 90 turns forward to right, x 90
		/// turns forward to down.</summary>
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Turn(ref v.x, ref v.y, q.euler.z);
			Turn(ref v.y, ref v.z, q.euler.x);
			Turn(ref v.z, ref v.x, q.euler.y);
			return v;
		}

		static void Turn(ref float a, ref float b, float degrees) {
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			float a0 = a;
			a = (float)(a0 * c - b * s);
			b = (float)(a0 * s + b * c);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	/// <summary>Range over floats includes both ends; over ints it leaves out max.</summary>
	public static class Random {
		static System.Random r = new System.Random();
		public static float Range(float min, float max) { return min + (float)(r.Next() / (double)(int.MaxValue - 1)) * (max - min); }
		public static int Range(int min, int max) { return r.Next(min, max); }
	}
}
