// SCRATCH, never committed: bare declarations of unity-rest's types until they land on main.
namespace UnityEngine
{
	public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } public static Vector2 zero => default; }
	public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; } public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; } public static Vector3 zero => default; public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1); public static Vector3 right => new Vector3(1, 0, 0); public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}
	public struct Vector4 { public float x, y, z, w; }
	public struct Quaternion { public float x, y, z, w; public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; } public static Quaternion identity => new Quaternion(0, 0, 0, 1); public Vector3 eulerAngles { get; set; } public static Quaternion Euler(Vector3 e) => identity; public static Quaternion Euler(float x, float y, float z) => identity;
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => a;
		public static Vector3 operator *(Quaternion a, Vector3 b) => b;
	}
	public struct Rect { public float x, y, width, height; }
	public struct Color { public float r, g, b, a; }
	public struct Matrix4x4 { }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int w, int h) { } }
	public class TextAsset : Object { public TextAsset() { } public string text => ""; }
}
