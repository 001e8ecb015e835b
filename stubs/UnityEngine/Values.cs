// Stand-in for Unity's value types (UnityEngine): vectors, Quaternion.identity, Color, Bounds,
// Mathf and Random.
namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's vectors, Color, Bounds, Mathf and Random with plain float fields and
	/// System.Math.
	/// </summary>
	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {

		/// <summary>
		/// Gives a quaternion whose four parts are all zero, unlike Unity, whose identity has w
		/// equal to 1.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Bounds {

		public Vector3 size;
	}

	public static class Mathf {

		public static float Abs(float f) {
			return System.Math.Abs(f);
		}

		public static float Max(float a, float b) {
			return System.Math.Max(a, b);
		}

		public static float Lerp(float a, float b, float t) {
			t = System.Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		/// <summary>
		/// Unlike Unity's Repeat, the result is not clamped to the range 0 to length.
		/// </summary>
		public static float Repeat(float t, float length) {
			return t - (float)System.Math.Floor(t / length) * length;
		}
	}

	public static class Random {

		static System.Random s_random = new System.Random();

		// The max is excluded.
		public static int Range(int min, int max) {
			return min < max ? s_random.Next(min, max) : min;
		}
	}
}
