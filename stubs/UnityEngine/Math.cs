// Stand-in for the Unity engine's value types (Vector3, Quaternion, Color) and Mathf: only the
// members that the game and its host call.
using System;

namespace UnityEngine
{
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);
		public static readonly Vector3 back = new Vector3(0f, 0f, -1f);
		public static readonly Vector3 left = new Vector3(-1f, 0f, 0f);
		public static readonly Vector3 right = new Vector3(1f, 0f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index but 0 or 1 gives z here, and there is no setter, unlike Unity, which throws
		/// outside 0 to 2.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		/// <summary>
		/// Equal within 1e-5, as the engine compares vectors.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 vector && this == vector; }
		/// <summary>
		/// Every vector hashes to 0 here, unlike Unity, which hashes from x, y and z.
		/// </summary>
		public override int GetHashCode() { return 0; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	/// <summary>
	/// Only the yaw is kept: the game turns about the vertical axis alone.
	/// </summary>
	public struct Quaternion {
		float yaw;

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion rotation = new Quaternion();
			rotation.yaw = (y % 360f + 360f) % 360f;
			return rotation;
		}

		public Vector3 eulerAngles { get { return new Vector3(0f, yaw, 0f); } }
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public static readonly Color white = new Color(1f, 1f, 1f);
		public static readonly Color grey = new Color(0.5f, 0.5f, 0.5f);
		public static readonly Color green = new Color(0f, 1f, 0f);

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}
}
