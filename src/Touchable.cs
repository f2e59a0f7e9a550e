/*
 * Base for touch targets; OnTouch with a position forwards to the plain OnTouch, so subclasses may
 * override either one.
 */
using UnityEngine;

public abstract class Touchable : MonoBehaviour
{
	public bool Locked;
	public Vector3 point;

	public virtual void OnTouch(Vector3 position) { OnTouch(); }
	public virtual void OnTouch() {}
	public virtual void OnHold(Vector3 position) {}
	public virtual void OnTouchEnd() {}
}
