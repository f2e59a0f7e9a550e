/*
 * Forwards touch and hold events to optional callbacks that can be assigned, ignoring any callback
 * left unset.
 */
using System;
using UnityEngine;

public class ButtonWithDelegate : MenuButton
{
	public Action OnTouchAction = null;
	public Action OnHoldAction = null;

	public override void OnHold(Vector3 position)
	{
		if (OnHoldAction == null) return;

		OnHoldAction();
	}

	public override void OnTouch()
	{
		if (OnTouchAction == null) return;

		OnTouchAction();
	}
}
