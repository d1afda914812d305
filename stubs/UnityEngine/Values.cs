// Stand-in for the Unity engine: its value types, enums and small helpers, as far as src/ calls them.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		/// <summary>
		/// Prints the floats as they are, for example (0, 0.5), where Unity formats them with a
		/// fixed number of decimals.
		/// </summary>
		public override string ToString () { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1f, 0f, 0f, 1f); } }
		public static Color blue { get { return new Color (0f, 0f, 1f, 1f); } }
		public static Color yellow { get { return new Color (1f, 0.92f, 0.016f, 1f); } }
		public override string ToString () { return "RGBA(" + r.ToString ("0.###") + ", " + g.ToString ("0.###") + ", " + b.ToString ("0.###") + ", " + a.ToString ("0.###") + ")"; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum Space { World, Self }

	/// <summary>
	/// Only Began exists here: Unity's TouchPhase also has Moved, Stationary, Ended and Canceled.
	/// </summary>
	public enum TouchPhase { Began }

	/// <summary>
	/// Only two languages exist here, out of Unity's many.
	/// </summary>
	public enum SystemLanguage { English, French }

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)System.Math.Floor (f); }
	}

	public static class Random {
		static readonly System.Random dice = new System.Random ();

		// max is excluded.
		public static int Range (int min, int max) { return dice.Next (min, max); }
	}
}
