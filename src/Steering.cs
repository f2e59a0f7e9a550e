/*
 * Each physics step turns the protected input into motion. wsad moves along the player's facing,
 * doubled while sprint is held, and either jump flag jumps. cameraRotation yaws the player and
 * pitches Camera.main by degreesPerScreen per unit.
 */
using UnityEngine;

public class Steering : MonoBehaviour
{
	protected Vector2 wsad, cameraRotation;
	protected bool jump;
	public float degreesPerScreen = 180;
	private CharacterMotor motor;

	// FixedUpdate, since TouchSteering's Update and LateUpdate hide any of ours.
	void FixedUpdate()
	{
		if (motor == null) motor = GetComponent<CharacterMotor>();
		Vector3 move = transform.rotation * new Vector3(wsad.x, 0, wsad.y);
		motor.inputMoveDirection = SprintButtonBehaviour.sprint ? move * 2 : move;
		motor.inputJump = jump || JumpButtonBehaviour.jump;
		transform.Rotate(Vector3.up, cameraRotation.x * degreesPerScreen);
		Camera.main.transform.Rotate(Vector3.right, cameraRotation.y * degreesPerScreen);
	}
}
