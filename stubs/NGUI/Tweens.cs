// Replacement for the NGUI plug-in: TweenPosition and SpringPosition, which move a widget's localPosition.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	float mFactor;
	/// <summary>
	/// Starts at 0, so a tween idles until played; NGUI runs any enabled tween at once.
	/// </summary>
	int mDirection;

	public void Play()
	{
		PlayForward();
	}

	public void PlayForward()
	{
		mDirection = 1;
	}

	public void PlayReverse()
	{
		mDirection = -1;
	}

	public void ResetToBeginning()
	{
		mFactor = 0f;
		transform.localPosition = from;
	}

	void Update()
	{
		if (mDirection == 0) return;
		mFactor = Mathf.Clamp01(mFactor + mDirection * (duration > 0f ? Time.deltaTime / duration : 1f));
		transform.localPosition = Vector3.Lerp(from, to, mFactor);
		if (mFactor == 0f || mFactor == 1f) mDirection = 0;
	}
}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
		if ((transform.localPosition - target).magnitude < 0.01f) {
			transform.localPosition = target;
			enabled = false;
		}
	}
}
