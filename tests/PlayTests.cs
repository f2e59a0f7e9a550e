/*
 * Plays a started game through command-line touch, mouse and wait commands and checks movement,
 * camera turning, digging, building, jumping, eating, mob fights and a slide-in animation. Push
 * holds finger 1 at one point for half a second and returns how far the player moved. Finger 0
 * drives looking and tapping at screen centre. Hotbar reads the first hotbar slot from the output
 * of the "show" command.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static Transform P => Find("Player").transform;
	static Transform Cam => Camera.main.transform;
	static string Hotbar => Log(() => Run("show Hotbar0"));

	static void T(int f, string phase, int x, int y) => Run($"touch {f} {phase} {x} {y}");

	static void Tap()
	{
		T(0, "Began", 400, 240);
		T(0, "Ended", 400, 240);
	}

	static Vector3 Push(int x, int y)
	{
		Vector3 a = P.position;
		T(1, "Began", x, y);
		Run("wait 0.5");
		T(1, "Ended", x, y);
		return P.position - a;
	}

	[Fact]
	public void JoystickMovesOutsideItsDeadZoneAndSprintDoubles()
	{
		StartGame();
		// Holding at (126, 150) moves forward only, (124, 123) lies inside the dead zone and (130,
		// 125) moves diagonally. With sprint held, the same push moves exactly twice as far.
		Vector3 d = Push(126, 150);
		Assert.True(d.z > 2 && d.x == 0);
		Assert.Equal(Vector3.zero, Push(124, 123));
		d = Push(130, 125);
		Assert.True(d.x > 0.3f && d.z > 0.3f);
		Run("press SprintButton");
		Assert.True(SprintButtonBehaviour.sprint);
		Assert.True(Push(130, 125) == 2 * d);
		Run("release SprintButton");
		Assert.False(SprintButtonBehaviour.sprint);
	}

	[Fact]
	public void DpadSnapsToOneAxisAndIgnoresSmallDeflections()
	{
		PlayerPrefsX.SetBool("steering", false);
		StartGame();
		// The d-pad ignores (130, 125), which the joystick acts on, and turns (140, 130) into pure
		// x movement.
		Assert.Equal(Vector3.zero, Push(130, 125));
		Vector3 d = Push(140, 130);
		Assert.True(d.x > 0.5f && d.z == 0);
	}

	[Fact]
	public void DragTurnsThePlayerAndTiltsTheViewWithoutDigging()
	{
		StartGame();
		// A drag of 100 px right and 80 px up turns the player 22.5° and pitches the camera 30°. A
		// moving touch digs nothing.
		T(0, "Began", 400, 240);
		T(0, "Moved", 500, 160);
		Run("wait 1");
		T(0, "Ended", 500, 160);
		Assert.Equal(22.5f, P.eulerAngles.y, 1);
		Assert.Equal(30, Cam.localEulerAngles.x, 1);
		Assert.DoesNotContain("grass", Hotbar);
	}

	[Fact]
	public void HoldingStillDigsTheBlockAndATapBuildsItAgain()
	{
		StartGame();
		// This drag pitches the view down so the cursor ray from the camera hits a block. The ray
		// is set by hand so GetCursor can return that cell before the hold.
		T(0, "Began", 400, 240);
		T(0, "Moved", 400, 160);
		T(0, "Ended", 400, 160);
		Builder.Instance.cursorRay = new Ray(Cam.position, Cam.forward);
		Assert.True(Builder.Instance.GetCursor(out Vector3i cell, out _));
		// Holding still for one second digs the cell into the hotbar, and a tap then builds the
		// same block back from it.
		T(0, "Began", 400, 240);
		Run("wait 1");
		T(0, "Ended", 400, 240);
		Assert.Contains("[grass x1]", Hotbar);
		Assert.Null(Map.Instance.GetBlock(cell).block);
		Tap();
		Assert.DoesNotContain("grass", Hotbar);
		Assert.Equal("grass", Map.Instance.GetBlock(cell).block.name);
	}

	[Fact]
	public void JumpAreaAndJumpButtonHop()
	{
		StartGame();
		float y = P.position.y;
		// Finger 2 at (720, 96) lies in the jump area. Holding it lifts the player, and one second
		// after release the player is back at the starting height.
		T(2, "Began", 720, 96);
		Frames(5);
		Assert.True(P.position.y > y);
		T(2, "Ended", 720, 96);
		Run("wait 1");
		Assert.Equal(y, P.position.y);
		Run("press JumpButton");
		Assert.True(JumpButtonBehaviour.jump);
		Frames(5);
		Assert.True(P.position.y > y);
		Run("release JumpButton");
		Assert.False(JumpButtonBehaviour.jump);
	}

	[Fact]
	public void TapEatsFungusOnlyUnderSixAndHitsAMobInFront()
	{
		StartGame();
		InventoryManager.Instance.AddItem("fungus");
		InventoryManager.Instance.AddItem("fungus");
		// At hunger 5 a tap eats one fungus and brings hunger to 6; at 6 the next tap eats
		// nothing. With a mob two units ahead, the tap hits it down to 2 hitpoints and again eats
		// nothing.
		GameStateManager.Instance.hunger = 5;
		Frames();
		Tap();
		Assert.Equal(6, GameStateManager.Instance.hunger);
		Tap();
		Assert.Contains("[fungus x1]", Hotbar);
		MobSpawnController.Instance.SpawnNeutral(Cam.position + Vector3.forward * 2);
		Tap();
		Assert.Equal(2, Find("Bulba(Clone)").GetComponent<MobBehaviour>().hitpoints);
		Assert.Contains("[fungus x1]", Hotbar);
	}

	[Fact]
	public void MobsSpawnThenAHostileOneHitsAndAHitOneFleesAndDies()
	{
		StartGame();
		Assert.Empty(Object.FindObjectsOfType<MobBehaviour>());
		// Mobs appear within three seconds and are then removed, so only the two spawned below are
		// near the player.
		Run("wait 3");
		foreach (var m in Object.FindObjectsOfType<MobBehaviour>())
			Object.Destroy(m.gameObject);
		Frames();
		// The point is at the player's feet, 1.6 below the camera. The hostile mob spawns 2 ahead
		// and the neutral one 3 to the side.
		Vector3 c = Cam.position - new Vector3(0, 1.6f, 0);
		MobSpawnController.Instance.SpawnHostile(c + new Vector3(0, 0, 2));
		MobSpawnController.Instance.SpawnNeutral(c + new Vector3(3, 0, 0));
		var n = Find("Bulba(Clone)").GetComponent<MobBehaviour>();
		Run("wait 0.5");
		// The hostile mob has not hit after 0.5 s but has by 5 s. A neutral mob that is hit moves
		// more than 2 units further away within 4 s.
		Assert.Equal(6, GameStateManager.Instance.hitpoints);
		Run("wait 4.5");
		Assert.True(GameStateManager.Instance.hitpoints < 6);
		float d = Vector3.Distance(n.transform.position, c);
		n.Damage(1);
		Run("wait 4");
		Assert.True(Vector3.Distance(n.transform.position, c) > d + 2);
		// The killing hit leaves the body for at least 30 frames (0.5 s) and removes it within the
		// next second.
		n.Damage(2);
		Frames(30);
		Assert.NotNull(Find("Bulba(Clone)"));
		Run("wait 1");
		Assert.Null(Find("Bulba(Clone)"));
	}

	[Fact]
	public void MouseLookTurnsOnlyWithTheCursorHiddenAndClampsPitch()
	{
		StartGame();
		// Mouse input turns nothing while the cursor is visible. With the cursor hidden, (6, -6)
		// turns the view 30° right and 30° down: forward = (cos 30° sin 30°, -sin 30°, cos 30° cos
		// 30°) = (0.433, -0.5, 0.75). A further -40 is clamped, leaving the view almost straight
		// down.
		Run("mouse 6 -6");
		Assert.Equal(Vector3.forward, Cam.forward);
		Run("cursor hide");
		Run("mouse 6 -6");
		Run("wait 0.5");
		Assert.True((Cam.forward - new Vector3(0.433f, -0.5f, 0.75f)).magnitude < 0.001f);
		Run("mouse 0 -40");
		Run("wait 0.5");
		Assert.True(Cam.forward.y < -0.99f);
		var m = new GameObject("M");
		// A new MouseLook with no mouse input keeps its starting pitch of -20°, which Unity
		// reports as 340.
		m.transform.localEulerAngles = new Vector3(-20, 0, 0);
		m.AddComponent<MouseLook>();
		Run("wait 0.5");
		Assert.Equal(340, m.transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void TransformOnEnableSlidesInFromItsOffset()
	{
		var g = new GameObject("T");
		g.SetActive(false);
		var t = g.AddComponent<TransformOnEnable>();
		t.offset = new Vector3(0, 100, 0);
		g.SetActive(true);
		Assert.Equal(-100, g.transform.localPosition.y);
		Frames();
		// Enabling puts the object at minus its offset. One 1/60 s frame moves it to -100 × (1 -
		// 10/60) ≈ -83.3, and 60 more frames bring it within 0.1 of zero.
		Assert.Equal(-100 * (1 - 10 / 60f), g.transform.localPosition.y, 3);
		Assert.False(t.finishedAnimation);
		Frames(60);
		Assert.True(t.finishedAnimation && g.transform.localPosition.magnitude < 0.1f);
		g.SetActive(false);
		// Enabling the object again restarts the slide from the offset.
		g.SetActive(true);
		Assert.False(t.finishedAnimation);
		Assert.Equal(-100, g.transform.localPosition.y, 0);
		var h = new GameObject("H");
		h.transform.localPosition = new Vector3(0, 100, 0);
		h.SetActive(false);
		var u = h.AddComponent<TransformOnEnable>();
		// With zeroOnAwake off and the object placed at y 100, one frame is not enough to finish
		// the slide.
		u.zeroOnAwake = false;
		u.offset = new Vector3(0, 10, 0);
		h.SetActive(true);
		Frames();
		Assert.False(u.finishedAnimation);
	}
}
