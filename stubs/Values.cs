// Stand-in for the Unity engine, not the engine: the plain value types that the scripts use.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static float Magnitude(Vector3 v) {
			return v.magnitude;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}

	/// <summary>
	/// Kept as its euler angles alone.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		/// <summary>
		/// The shortest signed difference between two angles in degrees.
		/// </summary>
		public static float DeltaAngle(float current, float target) {
			// A difference of exactly -180, as from 180 to 0, stays -180 in this stub, where Unity
			// returns 180.
			float d = (target - current) % 360;
			if (d > 180) d -= 360;
			if (d < -180) d += 360;
			return d;
		}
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

		public override string ToString() {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(Vector2 p) {
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}
}
