// Stand-in for the Unity engine: vector, quaternion, colour and random maths with Unity's conventions.
using System;
using System.Linq;
using static System.FormattableString;
using static UnityEngine.Mathf;
using static UnityEngine.Vector3;

namespace UnityEngine;

/// <summary>
/// Vector, quaternion and colour operators use Unity's conventions, but the random and Perlin
/// sources below do not reproduce Unity's numbers.
/// </summary>
public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new(0, 0);
	public float sqrMagnitude => x * x + y * y;
	public float magnitude => Sqrt(sqrMagnitude);
	public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => a * d;
	public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
	public override int GetHashCode() => HashCode.Combine(x, y);
	public override string ToString() => Invariant($"({x:F1}, {y:F1})");
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 right => new(1, 0, 0);
	public static Vector3 forward => new(0, 0, 1);
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float SqrMagnitude(Vector3 v) => v.sqrMagnitude;
	/// <summary>
	/// Zero-length input normalizes to zero here, so the angle comes out as 90 degrees, whereas
	/// Unity's Vector3.Angle returns 0 when either vector is near zero length.
	/// </summary>
	public static float Angle(Vector3 a, Vector3 b) => MathF.Acos(Clamp(Dot(a.normalized, b.normalized), -1, 1)) * Rad2Deg;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Clamp01(t);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Project(Vector3 v, Vector3 n) => Dot(n, n) < Epsilon ? zero : n * (Dot(v, n) / Dot(n, n));
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => Invariant($"({x:F1}, {y:F1}, {z:F1})");
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new(0, 0, 0, 1);
	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 v = axis.normalized * Sin(angle * Deg2Rad / 2);
		return new(v.x, v.y, v.z, Cos(angle * Deg2Rad / 2));
	}
	public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, up) * AngleAxis(x, right) * AngleAxis(z, forward);
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
	static Vector3 Angles(Vector3 f, Vector3 u)
	{
		// Straight up or down: y from u, z 0; "+ 0" gives y 0, not 180, for an up parallel to f.
		float h = Sqrt(f.x * f.x + f.z * f.z), x = Atan2(-f.y, h) * Rad2Deg, y = (h < 1e-5f ? Atan2(-f.y * u.x, -f.y * u.z + 0) : Atan2(f.x, f.z)) * Rad2Deg;
		Vector3 l = Inverse(Euler(x, y, 0)) * u;
		return new(x, y, Atan2(-l.x, l.y) * Rad2Deg);
	}
	public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
	{
		t = Clamp01(t);
		float d = Dot(a, b), th = MathF.Acos(Min(Abs(d), 1)), sn = Sin(th), wa = 1 - t, wb = t;
		if (sn > 1e-3f) { wa = Sin(wa * th) / sn; wb = Sin(t * th) / sn; }
		wb *= Sign(d);
		return new(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
	}
	public Vector3 eulerAngles
	{
		get
		{
			Vector3 e = Angles(this * forward, this * up);
			return new(Positive(e.x), Positive(e.y), Positive(e.z));
		}
		set => this = Euler(value);
	}
	static float Positive(float a) => (a = Repeat(a, 360)) >= 360 ? 0 : a;
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new(q.x, q.y, q.z), t = 2 * Cross(u, v);
		return v + q.w * t + Cross(u, t);
	}
	public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 1 - 1e-6f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
	public override bool Equals(object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => Invariant($"({x:F1}, {y:F1}, {z:F1}, {w:F1})");
}

public static class Mathf
{
	public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI, Epsilon = float.Epsilon;
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int i) => Math.Abs(i);
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Clamp(float v, float a, float b) => v < a ? a : v > b ? b : v;
	public static int Clamp(int v, int a, int b) => v < a ? a : v > b ? b : v;
	public static float Clamp01(float v) => Clamp(v, 0, 1);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float Sin(float f) => MathF.Sin(f);
	public static float Cos(float f) => MathF.Cos(f);
	public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	public static float Sqrt(float f) => MathF.Sqrt(f);
	public static float Pow(float f, float p) => MathF.Pow(f, p);
	public static float Floor(float f) => MathF.Floor(f);
	public static int FloorToInt(float f) => (int)MathF.Floor(f);
	public static float Sign(float f) => f >= 0 ? 1 : -1;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
	static readonly int[] mPerm = MakePerm();
	static int[] MakePerm()
	{
		int[] p = Enumerable.Range(0, 256).ToArray();
		new System.Random(1).Shuffle(p);
		return p;
	}
	static float Grad(int h, float x, float y)
	{
		h = mPerm[h & 255] & 15;
		float u = h < 8 ? x : y, v = h < 4 ? y : h == 12 || h == 14 ? x : 0;
		return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
	}
	static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
	/// <summary>
	/// The gradient table is a shuffle of 0 to 255 seeded with 1, so this field differs from
	/// Unity's PerlinNoise; the result is also clamped to 0 to 1, while Unity's may fall slightly
	/// outside that range.
	/// </summary>
	public static float PerlinNoise(float x, float y)
	{
		int X = FloorToInt(x), Y = FloorToInt(y);
		x -= X;
		y -= Y;
		float u = Fade(x), v = Fade(y);
		int a = mPerm[X & 255] + Y, b = mPerm[(X + 1) & 255] + Y;
		float n = Lerp(Lerp(Grad(a, x, y), Grad(b, x - 1, y), u), Lerp(Grad(a + 1, x, y - 1), Grad(b + 1, x - 1, y - 1), u), v);
		return Clamp01(n * 0.5f + 0.5f);
	}
}

public static class Random
{
	static System.Random mRandom = new();
	/// <summary>
	/// Seeding builds a System.Random, so a given seed yields a different sequence from the one
	/// Unity's generator gives for that seed.
	/// </summary>
	public static int seed { set => mRandom = new System.Random(value); }
	public static float value => mRandom.Next(0x1000001) / (float)0x1000000;
	public static int Range(int min, int max) => max <= min ? min : mRandom.Next(min, max);
	public static float Range(float min, float max) => min + (max - min) * value;
	public static Vector3 insideUnitSphere
	{
		get
		{
			Vector3 v;
			do v = new Vector3(value, value, value) * 2 - one;
			while (v.sqrMagnitude > 1);
			return v;
		}
	}
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public static Color white => new(1, 1, 1);
	public static Color green => new(0, 1, 0);
	public static Color operator *(Color c, float d) => new(c.r * d, c.g * d, c.b * d, c.a * d);
	public static bool operator ==(Color c, Color d) => new Vector3(c.r - d.r, c.g - d.g, c.b - d.b).sqrMagnitude + (c.a - d.a) * (c.a - d.a) < 1e-10f;
	public static bool operator !=(Color c, Color d) => !(c == d);
	public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}
