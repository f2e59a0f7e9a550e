/*
 * Holds a static jump flag true while this element is pressed.
 */
using UnityEngine;

public class JumpButtonBehaviour : MonoBehaviour {
	public static bool jump = false;

	void OnPress(bool pressed) {
		if(pressed)
			jump = true;
		else
			jump = false;
	}
}
