/*
 * Calls the assigned callback with this button's id when the button is touched, if a callback is
 * set.
 */
using UnityEngine;
using System;
public class ButtonWithDelegateId: MenuButton 
{

	public Action<int> OnTouchAction;
	public int id;
		
	public override void OnTouch()
	{
		if (OnTouchAction != null) {
			OnTouchAction (id);		
		}
	}
}
