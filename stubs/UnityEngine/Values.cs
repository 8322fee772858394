// Stand-in for the game engine's value types and maths, not the engine's: only what the scripts call.
using System;
using Num = System.Numerics;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 one => new Vector3(1, 1, 1);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	/// <summary>
	/// A zero vector gives NaN here, unlike Unity, which returns a zero vector when the length is
	/// too small to normalize.
	/// </summary>
	public Vector3 normalized => this * (1 / magnitude);
	internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator *(float f, Vector3 a) => a * f;
	/// <summary>Equal when they are less than 0.00001 apart.</summary>
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public static implicit operator Num.Vector3(Vector3 v) => new Num.Vector3(v.x, v.y, v.z);
	public static implicit operator Vector3(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

	public override bool Equals(object o) => o is Vector3 v && this == v;
	public override int GetHashCode() => (x, y, z).GetHashCode();
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color black => new Color(0, 0, 0);
	public static Color white => new Color(1, 1, 1);
	public static Color red => new Color(1, 0, 0);
	public static Color green => new Color(0, 1, 0);
	public static Color blue => new Color(0, 0, 1);

	/// <summary>From a to b by t, which is held within 0 and 1.</summary>
	public static Color Lerp(Color a, Color b, float t) {
		t = t < 0 ? 0 : t > 1 ? 1 : t;
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

	public float xMin => x;
	public float xMax => x + width;
}

public static class Mathf {
	public static float Abs(float f) => Math.Abs(f);
	/// <summary>1 for zero and above, else -1.</summary>
	public static float Sign(float f) => f >= 0 ? 1 : -1;
	public static float Sin(float f) => (float)Math.Sin(f);
}

public static class Random {
	internal static System.Random generator = new System.Random();

	/// <summary>An int from min up to, not including, max.</summary>
	public static int Range(int min, int max) => generator.Next(min, max);

	/// <summary>
	/// Never returns max itself, unlike Unity's float Range, which includes both ends.
	/// </summary>
	public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
}
}
