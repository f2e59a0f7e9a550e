/*
 * Keeps this button's press state in the static sprint flag.
 */
using UnityEngine;

public class SprintButtonBehaviour : MonoBehaviour {
	public static bool sprint = false;

	void OnPress (bool pressed) {
		if (pressed)
		{
			sprint = true;
		}
		else
		{
			sprint = false;
		}
	}
}
