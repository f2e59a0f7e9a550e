using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public enum Axis
	{
		X, Y, X_AND_Y
	}

	[SerializeField]
	private Axis axis = Axis.X_AND_Y;

	private float sensitivity = 5.0f;
	private float minimumY = -90.0f;
	private float maximumY = 90.0f;

	private Vector2 angles = Vector2.zero;

	void Start()
	{
		angles = transform.eulerAngles;
		// Euler angles come in 0..360, so a view tilted slightly up reads about 340; pitch is kept
		// in -180..180 so the clamp below keeps it.
		if (angles.x > 180) angles.x -= 360;
	}

	void Update()
	{
		// Ignore mouse movement if the cursor is visible
		if (Screen.showCursor)
		{
			return;
		}

		// Mouse look
		float x = Input.GetAxis("Mouse X");
		// Negated because a negative pitch tilts the view up in Unity.
		float y = -Input.GetAxis("Mouse Y");
		// The angles hold pitch in x and yaw in y, so vertical mouse movement drives x.
		Vector2 rotation = new Vector2(y, x);

		angles += rotation * sensitivity;
		// Only pitch is clamped; yaw can grow without limit.
		angles.x = Mathf.Clamp(angles.x, minimumY, maximumY);

		// Do not alter X axis rotations
		if (axis == Axis.Y)
		{
			angles.x = transform.localEulerAngles.x;
		}

		// Do not alter Y axis rotations
		if (axis == Axis.X)
		{
			angles.y = transform.localEulerAngles.y;
		}

		// Rotation
		Quaternion rotationQuaternion = Quaternion.Euler(angles);
		// At 60 fps, 25 × 0.0167 ≈ 0.42 of the remaining turn is covered each frame.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, rotationQuaternion, 25f * Time.deltaTime);
	}
}
