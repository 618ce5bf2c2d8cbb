// Stand-in for the Unity engine: its value types, the components with no behaviour of their own,
// time, input and maths.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }

		public override string ToString() {
			return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")";
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum CameraClearFlags { Skybox = 1, Color = 2 }

	public class Camera : Component {
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
	}

	/// <summary>
	/// No audio device here: a sound plays silently.
	/// </summary>
	public class AudioSource : Component {
		public void Play() {
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Game time, advanced by the host one frame at a time.
	/// </summary>
	public static class Time {
		public static float time { get { return (float)((double)Host.frame / Host.fps); } }
		public static float deltaTime { get { return 1f / Host.fps; } }
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Host.keyDown == key;
		}
	}

	public static class Mathf {
		public static float Pow(float f, float p) {
			return (float)Math.Pow(f, p);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// A float between the two bounds, given in either order.
		/// </summary>
		public static float Range(float a, float b) {
			return a + (float)random.NextDouble() * (b - a);
		}
	}
}
