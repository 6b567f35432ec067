// Stand-in for the Unity engine's value types and math helpers (not Unity): no rotation or scale.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) { }

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		/// <summary>
		/// Only a length of exactly zero gives the zero vector in this stub, while Unity also
		/// returns zero for any vector too short to normalize, below about 1e-5.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color white { get { return new Color(1, 1, 1); } }

		/// <summary>From a to b by t, clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Max(0, Math.Min(1, t));
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static int Abs(int value) { return Math.Abs(value); }

		public static float Abs(float value) { return Math.Abs(value); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>Game time: each frame adds a fixed 1/30 s times timeScale.</summary>
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields in this stub, unlike Unity, whose Screen size is
		/// read-only and follows the real window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}
}
