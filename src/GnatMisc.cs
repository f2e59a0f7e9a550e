/*
 * Holds static helpers for random picks, jagged arrays, always-positive modulo and vector math.
 * The random helpers draw from one shared System.Random, and the NextExcluding overloads use it
 * rather than the instance they extend. The remaining helpers are pure functions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public static class GnatMisc
{
	public static System.Random random = new System.Random();

	/// <summary>
	/// Recurses once per array level, creating an array of lengths[index] at each level. For
	/// CreateJaggedArray&lt;int[][]&gt;(2, 3) it yields two int arrays of length 3; the recursion
	/// stops when the element type is no longer an array.
	/// </summary>
	public static object InitializeJaggedArray(Type type, int index, int[] lengths)
	{
		Array array = Array.CreateInstance(type, lengths[index]);
		Type elementType = type.GetElementType();
		if (elementType != null)
		{
			for (int i = 0; i < lengths[index]; i++)
			{
				array.SetValue(InitializeJaggedArray(elementType, index + 1, lengths), i);
			}
		}
		return array;
	}

	public static T CreateJaggedArray<T>(params int[] lengths)
	{
		return (T)InitializeJaggedArray(typeof(T).GetElementType(), 0, lengths);
	}
	
	public static int NextExcluding(this System.Random rand, int maxValue, int excluding)
	{
		// Redraws until the value differs from the excluded one.
		int r = random.Next(maxValue);
		while(r == excluding)
			r = random.Next(maxValue);
		return r;
	}
	
	public static int NextExcluding(this System.Random rand, int maxValue, IEnumerable<int> excluding)
	{
		// Draws among the allowed count, then shifts past each excluded value in ascending order.
		// With maxValue 5 and excluding {1, 3}, draws 0, 1 and 2 map to 0, 2 and 4.
		int r = random.Next(maxValue - excluding.Count());
		foreach(int e in excluding.OrderBy(e => e))
			if(e <= r)
				r++;
		return r;
	}
	
	public static IEnumerable<T> RandomPermutation<T>(IEnumerable<T> sequence)
	{
		T[] retArray = sequence.ToArray();
		
		// This is a Fisher–Yates shuffle of a copied array, so the input sequence is left
		// unchanged.
		for (int i = 0; i < retArray.Length - 1; i += 1)
		{
			int swapIndex = random.Next(i, retArray.Length);
			T temp = retArray[i];
			retArray[i] = retArray[swapIndex];
			retArray[swapIndex] = temp;
		}
		
		return retArray;
	}
	
	public static T RandomEnumValue<T>()
	{
		var v=Enum.GetValues(typeof(T));
		return (T)v.GetValue(random.Next(v.Length));
	}

	public static int mod(int x, int m) {
		int r = x%m;
		// Moves a negative remainder into [0, m), for example mod(-1, 5) gives -1 + 5 = 4.
		return r<0 ? r+m : r;
	}
	
	public static float mod(float x, float m) {
		float r = x%m;
		return r<0 ? r+m : r;
	}

	public static Vector3 ProjectOntoPlane(this Vector3 vec, Vector3 planeNormal)
	{
		// Removes the component along the normal, which needs planeNormal to be unit length.
		return vec-Vector3.Dot(vec,planeNormal)*planeNormal;
	}
	
	public static Vector3 Project(this Vector3 vec, Vector3 targetVec)
	{
		return Vector3.Project(vec,targetVec);
	}

	public static Vector2 NormalizeToScreen(this Vector2 vec, Camera camera){
		// Divides by the camera's pixel size, so on-screen points map into 0..1 on each axis.
		return new Vector2(vec.x/camera.pixelWidth,vec.y/camera.pixelHeight);
	}

	public static Vector2 NormalizeToScreen(this Vector3 vec, Camera camera){
		return new Vector2(vec.x / camera.pixelWidth , vec.y / camera.pixelHeight);
	}

	public static float DistanceFromLine(Vector3 lineStartPoint, Vector3 lineEndPoint, Vector3 myPosition){
		// The cross product of the unit direction with the offset has the perpendicular distance
		// to the infinite line as its magnitude.
		return (Vector3.Cross((lineEndPoint - lineStartPoint).normalized, (myPosition - lineStartPoint))).magnitude;
	}

	public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
		// Uses the sign of the cross product along up: with up = Vector3.up and fwd = forward, a
		// target to the right gives 1, one to the left gives -1, and one ahead or behind gives 0.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0) {
			return 1;
		}
		else if (dir < 0) {
			return -1;
		}
		else {
			return 0;
		}
	}
}
