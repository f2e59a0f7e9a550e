// Replacement for the NGUI plug-in: UIDragDropItem, a widget dragged from one parent to another.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected float mPressTime;
	protected Transform mParent;
	bool mDragging;

	void OnDragStart()
	{
		OnDragDropStart();
	}

	void OnDrag(Vector2 delta)
	{
		OnDragDropMove(delta);
	}

	void OnDragEnd()
	{
		// Without a start that ran there is nothing to drop, as NGUI stops only a running drag.
		if (mDragging) OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		mParent = transform.parent;
		transform.parent = transform.root;
		mDragging = true;
	}

	protected virtual void OnDragDropMove(Vector3 delta)
	{
		if (mDragging) transform.localPosition += delta;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (!mDragging) return;
		mDragging = false;
		transform.parent = surface != null ? surface.transform : mParent;
		transform.localPosition = Vector3.zero;
	}
}
