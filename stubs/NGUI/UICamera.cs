// Replacement for the NGUI plug-in: UICamera, the touch state and the input that the host drives.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed;
		public bool dragStarted;
	}

	public static GameObject hoveredObject;
	static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch t;
		if (!mTouches.TryGetValue(id, out t)) mTouches[id] = t = new MouseOrTouch();
		return t;
	}

	public static void Press(GameObject go, int touchId = 0)
	{
		MouseOrTouch t = GetTouch(touchId);
		t.pressed = go;
		t.dragStarted = false;
		hoveredObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
	}

	public static void Release(int touchId = 0)
	{
		MouseOrTouch t = GetTouch(touchId);
		GameObject go = t.pressed;
		if (go != null) {
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (!t.dragStarted && go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		t.pressed = null;
		t.dragStarted = false;
	}

	public static void Drag(GameObject go, GameObject target, int touchId = 0)
	{
		Press(go, touchId);
		GetTouch(touchId).dragStarted = true;
		go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		// Splits the world-space offset into four steps; NGUI's OnDrag deltas are in screen
		// pixels.
		Vector2 step = (target.transform.position - go.transform.position) / 4f;
		for (int i = 0; i < 4; i++) go.SendMessage("OnDrag", step, SendMessageOptions.DontRequireReceiver);
		hoveredObject = target;
		go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
		Release(touchId);
	}
}
