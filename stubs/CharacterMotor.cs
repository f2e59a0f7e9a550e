// Stand-in for Unity's standard-asset CharacterMotor: moves its object by input and hops, with no terrain collision.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;
	public bool inputJump;
	public float speed = 6f, jumpSpeed = 8f, gravity = 20f;
	bool mHopping;
	float mVerticalSpeed, mHopStartY;

	void Update()
	{
		Vector3 p = transform.position + inputMoveDirection * speed * Time.deltaTime;
		if (inputJump && !mHopping) {
			mHopping = true;
			mVerticalSpeed = jumpSpeed;
			mHopStartY = p.y;
		}
		if (mHopping) {
			p.y += mVerticalSpeed * Time.deltaTime;
			mVerticalSpeed -= gravity * Time.deltaTime;
			if (mVerticalSpeed < 0f && p.y <= mHopStartY) {
				p.y = mHopStartY;
				mHopping = false;
			}
		}
		transform.position = p;
	}
}
