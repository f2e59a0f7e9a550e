// Replacement for the NGUI plug-in: NGUITools helpers and RealTime.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static void MarkParentAsChanged(GameObject go)
	{
		go.BroadcastMessage("ParentHasChanged", SendMessageOptions.DontRequireReceiver);
	}

	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}

public static class RealTime
{
	/// <summary>
	/// Game time here, unlike NGUI, whose RealTime ignores Time.timeScale.
	/// </summary>
	public static float time { get { return Time.time; } }
}
