// Replacement for the PlayerPrefsX helper: bools, arrays, Vector3 and Quaternion kept as PlayerPrefs values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Arrays, vectors and quaternions are stored as comma-separated invariant text, whereas
/// PlayerPrefsX packs them into Base64-encoded bytes, so values written by one cannot be read by
/// the other.
/// </summary>
public static class PlayerPrefsX
{
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? GetBool(key) : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static void SetBoolArray(string key, bool[] value)
	{
		PlayerPrefs.SetString(key, new string(value.Select(b => b ? '1' : '0').ToArray()));
	}

	public static bool[] GetBoolArray(string key)
	{
		return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();
	}

	public static void SetIntArray(string key, int[] value)
	{
		Set(key, value, null);
	}

	public static int[] GetIntArray(string key)
	{
		return Get(key, s => int.Parse(s, CultureInfo.InvariantCulture)) ?? new int[0];
	}

	public static int[] GetIntArray(string key, int defaultValue, int size)
	{
		return PlayerPrefs.HasKey(key) ? GetIntArray(key) : Enumerable.Repeat(defaultValue, size).ToArray();
	}

	public static void SetVector3(string key, Vector3 v)
	{
		Set(key, new[] { v.x, v.y, v.z }, "R");
	}

	public static Vector3 GetVector3(string key)
	{
		float[] f = GetFloats(key);
		return f == null ? Vector3.zero : new Vector3(f[0], f[1], f[2]);
	}

	public static void SetQuaternion(string key, Quaternion q)
	{
		Set(key, new[] { q.x, q.y, q.z, q.w }, "R");
	}

	public static Quaternion GetQuaternion(string key)
	{
		float[] f = GetFloats(key);
		return f == null ? Quaternion.identity : new Quaternion(f[0], f[1], f[2], f[3]);
	}

	static void Set<T>(string key, IEnumerable<T> value, string format) where T : IFormattable
	{
		PlayerPrefs.SetString(key, string.Join(",", value.Select(v => v.ToString(format, CultureInfo.InvariantCulture))));
	}

	static T[] Get<T>(string key, Func<string, T> parse)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? null : s.Split(',').Select(parse).ToArray();
	}

	static float[] GetFloats(string key)
	{
		return Get(key, s => float.Parse(s, CultureInfo.InvariantCulture));
	}
}
