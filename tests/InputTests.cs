/*
 * Drives the input manager through scripted touches on a one-collider scene and checks which
 * callbacks and events arrive. Scene builds an orthographic camera, a manager subclass that counts
 * locked-item clicks and one touchable button. Touch feeds a finger phase, then advances a frame
 * so the manager sees it. Swipe and the item lock are static on the manager, so a test that sets
 * them has to clear them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static KleszczInputManager;

public class InputTests : GameTest
{
	/// <summary>
	/// Records each callback as one letter, so a log of "THE" means touch, hold and end, in that
	/// order.
	/// </summary>
	class Probe : Touchable
	{
		public string log = "";
		public override void OnTouch() => log += "T";
		public override void OnHold(Vector3 p) => log += "H";
		public override void OnTouchEnd() => log += "E";
	}

	class Manager : KleszczInputManager
	{
		public int locked;
		public override void OnLockedItemClicked() => locked++;
	}

	Manager m;

	T Scene<T>() where T : Touchable
	{
		var cam = new GameObject("Cam").AddComponent<Camera>();
		cam.orthographic = true;
		cam.transform.localPosition = new Vector3(0, 0, -10);
		m = new GameObject("Input").AddComponent<Manager>();
		m.cameras = new[] { cam };
		m.layermask = 1;
		var t = new GameObject("Button").AddComponent<T>();
		t.gameObject.AddComponent<Collider>();
		// One frame lets the new components start before the first touch arrives.
		Frames();
		return t;
	}

	/// <summary>
	/// The default point reaches the button, while the first test shows that x = 600 misses it.
	/// </summary>
	static void Touch(int finger, TouchPhase phase, float x = 400, float y = 240)
	{
		Engine.Touch(finger, phase, x, y);
		Frames();
	}

	[Fact]
	public void TouchHoldAndEndReachTheTouchedItem()
	{
		var p = Scene<Probe>();
		Touch(0, TouchPhase.Began, 600);
		Touch(0, TouchPhase.Ended, 600);
		Assert.Equal("", p.log);
		Touch(0, TouchPhase.Began);
		Touch(0, TouchPhase.Stationary);
		Touch(0, TouchPhase.Ended);
		Assert.Equal("THE", p.log);
		// A second finger adds only a T here, with no E for its end.
		Touch(1, TouchPhase.Began);
		Touch(1, TouchPhase.Ended);
		Assert.Equal("THET", p.log);
		// On a locked item neither phase reaches the probe, yet Began and Ended each count as a
		// locked click, giving 2.
		p.Locked = true;
		Touch(0, TouchPhase.Began);
		Touch(0, TouchPhase.Ended);
		Assert.Equal("THET", p.log);
		Assert.Equal(2, m.locked);
	}

	[Fact]
	public void SwipesFireByAxisPastThreshold()
	{
		Scene<Probe>();
		m.swipeTreshholdX = 50;
		m.swipeTreshholdY = 60;
		var got = new List<ESwipeDirection>();
		// Swipe is a static delegate; it is set back to null before the assert so later tests do
		// not append to this list.
		Swipe = got.Add;
		void S(int f, float x, float y)
		{
			Touch(f, TouchPhase.Began, 100, 100);
			Touch(f, TouchPhase.Ended, x, y);
		}
		// Every swipe starts at (100, 100). The first moves x by 100, past the threshold of 50,
		// giving RIGHT. (40, 200) passes the threshold on both axes yet gives LEFT.
		S(0, 200, 100);
		S(0, 100, 40);
		S(0, 40, 200);
		S(0, 149, 159);
		S(0, 150, 160);
		S(1, 300, 100);
		Swipe = null;
		Assert.Equal(new[] { ESwipeDirection.RIGHT, ESwipeDirection.DOWN, ESwipeDirection.LEFT, ESwipeDirection.UP, ESwipeDirection.RIGHT, ESwipeDirection.UP }, got);
	}

	[Fact]
	public void TimedLockDropsTouchesUntilItPasses()
	{
		var p = Scene<Probe>();
		// Each Touch advances one 1/60 s frame. At the Began check about 0.017 s of the 0.05 s has
		// passed. After Ended and three more frames about 0.083 s has passed, so the lock is gone.
		LockAllItemForTime(0.05f);
		Touch(0, TouchPhase.Began);
		Assert.True(ItemsLocked);
		Touch(0, TouchPhase.Ended);
		Frames(3);
		Assert.False(ItemsLocked);
		Assert.Equal("", p.log);
		Touch(0, TouchPhase.Began);
		Assert.Equal("T", p.log);
	}

	[Fact]
	public void MenuButtonMarksAndIdButtonPassesId()
	{
		var b = Scene<ButtonWithDelegateId>();
		var mesh = b.activeMesh = b.gameObject.AddComponent<MeshRenderer>();
		// With mark false, Mark does nothing after Unmark, so the mesh stays hidden.
		b.Mark();
		Assert.True(mesh.enabled && b.Marked);
		b.mark = false;
		b.Unmark();
		b.Mark();
		Assert.False(mesh.enabled || b.Marked);
		int got = 0;
		b.id = 7;
		b.OnTouchAction = i => got = i;
		Touch(0, TouchPhase.Began);
		Assert.Equal(7, got);
	}
}
