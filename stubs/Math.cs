// Stand-in for the Unity engine's value types (vectors, rotations, the GUI matrix, rects, colours)
// with the arithmetic the scripts rest on done for real.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (a - b).magnitude;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Prints up to two decimals and drops trailing zeros, e.g. (0, 2, -10); Unity always
		/// prints a fixed number of decimals.
		/// </summary>
		public override string ToString () {
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// A unit quaternion. Euler angles are in degrees and apply z, then x, then y, as in Unity.
	/// </summary>
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			return axis(0, 1, 0, y) * axis(1, 0, 0, x) * axis(0, 0, 1, z);
		}

		static Quaternion axis (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>
		/// Read back from the rotation matrix, each angle in 0 to 360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				float[] m = matrix();
				return new Vector3(degrees(Math.Asin(Math.Clamp(-m[5], -1, 1))), degrees(Math.Atan2(m[2], m[8])), degrees(Math.Atan2(m[3], m[4])));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}

		static float degrees (double radians) {
			float d = (float)(radians * 180 / Math.PI);
			// Abs turns -0 into 0.
			return d < 0 ? d + 360 : Math.Abs(d);
		}

		/// <summary>
		/// The 3x3 rotation matrix, row by row.
		/// </summary>
		internal float[] matrix () {
			return new float[] {
				1 - 2 * (y * y + z * z), 2 * (x * y - z * w), 2 * (x * z + y * w),
				2 * (x * y + z * w), 1 - 2 * (x * x + z * z), 2 * (y * z - x * w),
				2 * (x * z - y * w), 2 * (y * z + x * w), 1 - 2 * (x * x + y * y),
			};
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float[] m = q.matrix();
			return new Vector3(m[0] * v.x + m[1] * v.y + m[2] * v.z, m[3] * v.x + m[4] * v.y + m[5] * v.z, m[6] * v.x + m[7] * v.y + m[8] * v.z);
		}
	}

	/// <summary>
	/// Row-major 4x4 matrix; GUI.matrix maps GUI points onto the screen with it.
	/// </summary>
	public struct Matrix4x4 {
		/// <summary>
		/// A default Matrix4x4 has no array here, so using it throws, unlike Unity's, whose default
		/// holds sixteen zeros.
		/// </summary>
		float[] m;

		public static Matrix4x4 identity {
			get { return TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); }
		}

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			float[] r = q.matrix();
			return new Matrix4x4 { m = new float[] {
				r[0] * s.x, r[1] * s.y, r[2] * s.z, pos.x,
				r[3] * s.x, r[4] * s.y, r[5] * s.z, pos.y,
				r[6] * s.x, r[7] * s.y, r[8] * s.z, pos.z,
				0, 0, 0, 1,
			} };
		}

		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) {
			float[] m = new float[16];
			for (int i = 0; i < 16; i++) {
				for (int k = 0; k < 4; k++) {
					m[i] += a.m[i / 4 * 4 + k] * b.m[k * 4 + i % 4];
				}
			}
			return new Matrix4x4 { m = m };
		}

		public Vector3 MultiplyPoint (Vector3 p) {
			return new Vector3(m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3], m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7], m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);
		}

		// The turn about z in degrees, clockwise on the screen since GUI y counts down.
		internal float angle {
			get { return (float)Math.Round(Math.Atan2(m[4], m[0]) * 180 / Math.PI); }
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin {
			get { return x; }
		}

		public float yMin {
			get { return y; }
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// Prints whole numbers with no field names, e.g. (-110, 30, 90, 180); Unity's Rect labels
		/// each field as x:, y:, width: and height: and prints decimals.
		/// </summary>
		public override string ToString () {
			return string.Format("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b) : this(r, g, b, 1) {
		}

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static float Asin (float f) {
			return (float)Math.Asin(f);
		}
	}
}
