// Stand-in for Unity's value types (UnityEngine is not served by any registry): Vector2, Vector3,
// Vector4, Quaternion, Color and Color32, with only what src/ calls.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}
		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}
		public static Vector3 operator *(Vector3 v, float d) {
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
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
		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}
}
