// Stand-in of the Unity engine (UnityEngine): Vector2, Vector3, Quaternion, Color, Rect, Ray, Mathf, Random.
using System;

namespace UnityEngine
{
	/// <summary>2D vector.</summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}
	}

	/// <summary>3D vector.</summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		internal static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	/// <summary>Rotation; kept as the Euler angles it was made from.</summary>
	public struct Quaternion
	{
		/// <summary>
		/// Unity keeps a rotation as four quaternion components. This stub keeps only the Euler
		/// angles it was made from, and identity is the all-zero angles.
		/// </summary>
		Vector3 euler;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return Euler(new Vector3(x, y, z));
		}

		internal static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { euler = euler };
		}

		/// <summary>Euler angles in degrees, each in [0, 360).</summary>
		internal Vector3 eulerAngles
		{
			get { return Normalize(euler); }
		}

		internal static Vector3 Normalize(Vector3 e)
		{
			return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
		}

		static float Wrap(float a)
		{
			a %= 360f;
			if (a < 0f) a += 360f;
			if (a >= 360f - 1e-4f) a = 0f;
			return a + 0f;
		}
	}

	/// <summary>RGBA colour, components in 0..1.</summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		public static Color operator +(Color x, Color y)
		{
			return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator *(float d, Color c)
		{
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}
	}

	/// <summary>Rectangle.</summary>
	public struct Rect
	{
		/// <summary>
		/// The body is empty and the arguments are dropped, unlike Unity's Rect, which keeps its
		/// position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	/// <summary>A ray: origin and direction.</summary>
	public struct Ray
	{
		public Vector3 origin { get; }
		public Vector3 direction { get; }

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	/// <summary>Float maths.</summary>
	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		internal static float Clamp01(float value)
		{
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}
	}

	/// <summary>Random numbers; seeded at start (repeatable) and by InitState.</summary>
	public static class Random
	{
		/// <summary>
		/// The generator is seeded with 1, so every run gives the same numbers until InitState is
		/// called. Unity seeds its generator differently at each start.
		/// </summary>
		static System.Random generator = new System.Random(1);

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>An int in [min, max).</summary>
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return generator.Next(min, max);
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
