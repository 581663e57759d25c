// Stand-in for the Unity engine: the value types, Time, Screen, Random and Debug that the game uses.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The stub's Vector2 and Vector3 Lerp clamp t to [0, 1], as Unity's Lerp does, so they need no
	/// comment; Time, Screen and Random further down are the parts that differ from the engine.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public void Set (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 Lerp (Vector2 a, Vector2 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector2 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return a + (b - a) * t;
		}

		// Turns the vector about the y axis by yaw degrees, as Unity turns local axes into world axes.
		internal Vector3 Yawed (float yaw)
		{
			double r = yaw * Math.PI / 180;
			float c = (float)Math.Round (Math.Cos (r), 6), s = (float)Math.Round (Math.Sin (r), 6);
			return new Vector3 (x * c + z * s, y, z * c - x * s);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		// The part of this rect that lies inside the other; width or height 0 when none does.
		internal Rect Clip (Rect other)
		{
			float left = Math.Max (x, other.x), top = Math.Max (y, other.y);
			float right = Math.Min (x + width, other.x + other.width), bottom = Math.Min (y + height, other.y + other.height);
			return new Rect (left, top, Math.Max (0, right - left), Math.Max (0, bottom - top));
		}

		public override string ToString ()
		{
			return "(" + x.ToString ("0.#") + ", " + y.ToString ("0.#") + ", " + width.ToString ("0.#") + ", " + height.ToString ("0.#") + ")";
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Intersects (Bounds other)
		{
			return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Time
	{
		/// <summary>The host's fixed frame step, in seconds.</summary>
		public static float frameStep = 0.02f;
		public static float timeScale = 1;

		/// <summary>
		/// This is the fixed step times timeScale, not the measured time of the last frame as in
		/// Unity, so a run plays the same every time.
		/// </summary>
		public static float deltaTime { get { return frameStep * timeScale; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The size and dpi are fixed values here rather than read from the device as in Unity;
		/// tests set dpi themselves.
		/// </summary>
		public static int width = 800, height = 480;
		public static float dpi = 240;
	}

	public static class Random
	{
		/// <summary>
		/// The seed is fixed at 1, unlike Unity, so the same sequence of numbers comes on every
		/// run.
		/// </summary>
		public static System.Random generator = new System.Random (1);

		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}

		/// <summary>
		/// NextDouble never returns 1, so max itself is never returned, unlike Unity's float Range,
		/// which includes max.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			// Messages go to standard error rather than to Unity's console.
			Console.Error.WriteLine (message);
		}
	}
}
