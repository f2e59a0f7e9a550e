/*
 * Holds only a screen-position offset, which Scenes sets for the joystick.
 */
using UnityEngine;

public class HudElementController : MonoBehaviour
{
	public Vector2 ScreenPositionOffset;
}
