/*
 * Reads touches every frame and raycasts each one through the configured cameras to find the
 * Touchable under the finger. It forwards begin, hold and end events to that element and calls the
 * virtual clicked hooks. Finger 0 also drives swipe detection, reported through the static Swipe
 * delegate. While the static lock, timed or not, is set, Update skips all input handling.
 */
using UnityEngine;

[AddComponentMenu("Input/Manager")]
public class KleszczInputManager : SingletonBehaviour<KleszczInputManager>
{
	public enum ESwipeDirection
	{
		NONE = 0,
		UP,
		DOWN,
		RIGHT,
		LEFT,
		COUNT
	}

	public delegate void OnSwipe(ESwipeDirection swipeDirection);

	public Camera[] cameras;
	public float swipeTreshholdX = 1.0f;
	public float swipeTreshholdY = 1.0f;

	private Vector3 begSwipePosition = new Vector3();
	private static bool itemsLocked = false;
	private static float itemLockTime = 0.0f;
	private static bool imteLockTimeEnabled = false;

	public static OnSwipe Swipe = null;

	public static Vector3 UV = Vector3.zero;
	public LayerMask layermask = new LayerMask();

	public static void LockAllItems()
	{
		itemsLocked = true;
	}

	public static void UnlockAllItems()
	{
		itemsLocked = false;
	}

	public static bool ItemsLocked {
		get { return itemsLocked; }
	}

	/// <summary>
	/// Locks input and starts a countdown that Update runs down by frame time, unlocking at zero or
	/// below. A timer still running also clears a lock set later with LockAllItems.
	/// </summary>
	public static void LockAllItemForTime(float sec = 0.75f)
	{
		LockAllItems();
		imteLockTimeEnabled = true;
		itemLockTime = sec;
	}

	private static void UpdataTimeLock()
	{
		if (!imteLockTimeEnabled) {
			return;
		}

		itemLockTime -= Time.deltaTime;
		if (itemLockTime > 0.0f) {
			return;
		}

		itemLockTime = 0.0f;
		imteLockTimeEnabled = false;
		UnlockAllItems();
	}

	void Start()
	{
	}

	void Update()
	{
		// The timer is advanced before the lock is checked, so an expired timed lock lets input
		// through in the same frame.
		UpdataTimeLock();
		if (ItemsLocked) return;

		UpdateInput();
	}

	public virtual void OnLockedItemClicked() {}
	public virtual void OnItemClicked() {}

	void UpdateInput()
	{
		// Began touches reach elements for any finger, but only finger 0 starts a swipe and only
		// finger 0's Ended is handled. Stationary and Moved both count as holding.
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				UpdateTouch(touch.position);
				if (touch.fingerId == 0) {
					UpdateSwipeBegin(touch.position);
				}
			} else if (touch.phase == TouchPhase.Stationary) {
				UpdateHold(touch.position);
			} else if (touch.phase == TouchPhase.Moved) {
				UpdateHold(touch.position);
			} else if (touch.phase == TouchPhase.Ended && touch.fingerId == 0) {
				UpdateTouchEnd(touch.position);
				UpdateSwipeEnd(touch.position);
			}
		}
	}

	void UpdateTouch(Vector3 position)
	{
		// Touch positions arrive with z at 0. Only this begin path sets z to 10 before the raycast
		// and the OnTouch call.
		position.z = 10.0f;
		Touchable[] gameelements = FindTouchable(position);

		foreach(Touchable elem in gameelements) {
			if (!elem.Locked) {
				elem.OnTouch(position);
				OnItemClicked();
			}
			else {
				OnLockedItemClicked();
			}
		}
	}

	void UpdateTouchEnd(Vector3 position)
	{
		Touchable[] gameelements = FindTouchable(position);
		
		foreach(Touchable elem in gameelements) {
			if (!elem.Locked) {
				elem.OnTouchEnd();
				OnItemClicked();
			}
			else {
				OnLockedItemClicked();
			}
		}
	}

	void UpdateHold(Vector3 position)
	{
		Touchable[] gameelements = FindTouchable(position);

		foreach(Touchable elem in gameelements) {
			if (!elem.Locked) {
				elem.OnHold(position);
			}
		}
	}

	void UpdateSwipeBegin(Vector3 position)
	{
		begSwipePosition = position;
	}

	void UpdateSwipeEnd(Vector3 endSwipePosition)
	{
		float difX = endSwipePosition.x - begSwipePosition.x;
		float difY = endSwipePosition.y - begSwipePosition.y;

		// The two axes are tested separately, so a diagonal swipe can fire two events, horizontal
		// first. With both thresholds at 1 pixel, moving from (100,100) to (160,90) fires RIGHT
		// and then DOWN.
		if (Mathf.Abs(difX) >= swipeTreshholdX) {
			if (difX > 0) {
				// right
				if (Swipe != null)
					Swipe(ESwipeDirection.RIGHT);
			} else {
				// left
				if (Swipe != null)
					Swipe(ESwipeDirection.LEFT);
			}
		}

		if (Mathf.Abs(difY) >= swipeTreshholdY) {
			if (difY > 0) {
				// up
				if (Swipe != null)
					Swipe(ESwipeDirection.UP);
			} else {
				// down
				if (Swipe != null)
					Swipe(ESwipeDirection.DOWN);
			}
		}
	}

	private Touchable[] FindTouchable(Vector3 position)
	{
		Touchable touchable = null;
		Touchable[] ret = null;	

		// Cameras are tried in order, and the first hit within 500 units on layermask wins, with
		// its hit point stored on the Touchable. No hit gives an empty array, and an empty cameras
		// array leaves the result null.
		foreach (Camera cam in cameras) {
			Ray cameraRay = cam.ScreenPointToRay(position);
			RaycastHit hit = new RaycastHit();
			
			// if block is found
			if(Physics.Raycast(cameraRay, out hit, 500, layermask)) {
				ret = new Touchable[1];
				touchable = hit.transform.GetComponent<Touchable>();
				ret[0] = touchable;

				// set coordinates in plane
				touchable.point=hit.point;
				return ret;
			}
			else {
				ret = new Touchable[0];
			}
		}

		return ret;
	}
}
