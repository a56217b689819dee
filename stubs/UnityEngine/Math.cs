// Plain stand-in for the Unity engine (UnityEngine), not the engine: the vectors, rotations,
// rectangles and colours that src/ and example/ use.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	// Holds the angles it was made from, each in 0..360, so eulerAngles gives them back.
	public struct Quaternion {
		Vector3 angles;

		public Vector3 eulerAngles => angles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		static float Wrap(float angle) {
			angle %= 360;
			if (angle < 0) {
				angle += 360;
			}
			return angle == 0 ? 0 : angle;
		}

		// Turns v by z degrees around the z axis, then x around the x axis, then y around the y
		// axis, the engine's order.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double r = Math.PI / 180, x = q.angles.x * r, y = q.angles.y * r, z = q.angles.z * r;
			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
			return new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(z2 * Math.Cos(y) - x1 * Math.Sin(y)));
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
	}

	public readonly record struct Color(float r, float g, float b, float a) {
		public static Color green => new Color(0, 1, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}
}
