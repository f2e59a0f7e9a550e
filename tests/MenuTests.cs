/*
 * Loads the menu scene and checks labels, panel positions, saved settings and the ad and review
 * calls, which show up as console output captured by Log. L reads the label child of a named
 * button and P reads a panel's local position.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static string L(string n) => Find(n + "Label").GetComponent<UILabel>().text;
	static Vector3 P(string n) => Find(n).transform.localPosition;
	static void Menu() { Engine.Load(0); Frames(); }

	[Fact]
	public void StartShowsAdsReviewAndResume()
	{
		Menu();
		Assert.Equal("START", L("StartButton"));
		// With a saved map the menu says RESUME, and the load with its first frame prints the
		// banner and review calls. Twenty frames then let the panels settle at their end
		// positions.
		MapIO.NewMapSave(0, 5);
		string log = Log(Menu);
		Frames(20);
		Assert.Contains("addBanner", log);
		Assert.Contains("askForReview", log);
		Assert.Equal("RESUME", L("StartButton"));
		Assert.Equal(Vector3.zero, P("MainPanel"));
		Assert.Equal(new Vector3(1000, 0, 0), P("StartPanel"));
	}

	[Fact]
	public void PanelsTweenInAndOut()
	{
		Menu();
		// Panels slide out by 1000 units, MainPanel upward and StartPanel sideways, and after half
		// a second the shown panel sits at zero.
		Run("tap PlayButton");
		Run("wait 0.5");
		Assert.Equal(Vector3.zero, P("StartPanel"));
		Assert.Equal(new Vector3(0, 1000, 0), P("MainPanel"));
		Run("tap BackButton");
		Run("tap OptionsButton");
		Run("wait 0.5");
		Assert.Equal(Vector3.zero, P("OptionsPanel"));
		Assert.Equal(new Vector3(1000, 0, 0), P("StartPanel"));
		Assert.Equal(new Vector3(0, 1000, 0), P("MainPanel"));
	}

	[Fact]
	public void StartRemovesBannerAndLoadsGame()
	{
		Menu();
		// Starting removes the banner and switches to level 1, where the world generator exists.
		Assert.Contains("removeBanner", Log(() => Run("tap StartButton")));
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("WorldGenerator"));
	}

	[Fact]
	public void ResetWipesDataAndSaysStart()
	{
		MapIO.NewMapSave(0, 5);
		PlayerPrefsX.SetBool("sound", false);
		Menu();
		// Reset deletes the map save and other PlayerPrefs keys too, such as the sound setting.
		Run("tap ResetButton");
		Assert.False(MapIO.IsMapSaved(0));
		Assert.False(PlayerPrefs.HasKey("sound"));
		Assert.Equal("START", L("StartButton"));
	}

	[Fact]
	public void MoreGamesShowsThenLoadsAd()
	{
		Menu();
		string log = Log(() => Run("tap MoreGamesButton"));
		// The range check needs showAd to be present and logged no later than loadAd.
		Assert.InRange(log.IndexOf("showAd"), 0, log.IndexOf("loadAd"));
	}

	[Fact]
	public void TouchMenuResetsAndStarts()
	{
		MapIO.NewMapSave(0, 5);
		Menu();
		var label = Find("TouchStartLabel").GetComponent<TextMesh>();
		Assert.Equal("RESUME", label.text);
		// A touch that begins at y 240 keeps the save. One that begins at y 192 wipes it at once
		// and relabels the button START. One that begins at y 288 loads level 1 without waiting
		// for its end.
		Run("touch 0 Began 400 240");
		Assert.True(MapIO.IsMapSaved(0));
		Run("touch 0 Ended 400 240");
		Run("touch 0 Began 400 192");
		Assert.False(MapIO.IsMapSaved(0));
		Assert.Equal("START", label.text);
		Run("touch 0 Ended 400 192");
		Assert.Equal(0, Application.loadedLevel);
		Run("touch 0 Began 400 288");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyClosesAdElseQuits()
	{
		Menu();
		Run("tap MoreGamesButton");
		// The first back key closes the open ad instead of quitting; the second back key quits.
		Assert.Contains("ad closed", Log(() => Run("key escape")));
		Assert.False(Engine.quit);
		Run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsShowAndSaveSettings()
	{
		// Music is stored as off beforehand, while sound and steering default to on. Steering on
		// shows as joystick, and off shows as d-pad.
		PlayerPrefsX.SetBool("music", false);
		Menu();
		Assert.Equal("music off", L("MusicButton"));
		Assert.Equal("sound on", L("SoundButton"));
		Assert.Equal("steering - joystick", L("SteeringButton"));
		Run("tap SoundButton");
		Run("tap SteeringButton");
		Assert.Equal("sound off", L("SoundButton"));
		Assert.Equal("steering - d-pad", L("SteeringButton"));
		Assert.False(PlayerPrefsX.GetBool("sound", true));
		Assert.False(PlayerPrefsX.GetBool("steering", true));
	}

	[Fact]
	public void OptionsReachSoundAndSteeringInGame()
	{
		StartGame();
		Run("tap PauseButton");
		Run("tap PauseOptionsButton");
		Assert.Equal(1f, Find("Pop").GetComponent<AudioSource>().volume);
		Run("tap SoundButton");
		Run("tap MusicButton");
		Run("tap SteeringButton");
		// Sound off and music off mute their audio sources. With d-pad steering the joystick
		// sprite can no longer be found, since GameObject.Find skips inactive or destroyed
		// objects.
		Assert.Equal(0f, Find("Pop").GetComponent<AudioSource>().volume);
		Assert.Equal(0f, Find("Music").GetComponent<AudioSource>().volume);
		Assert.True(Find("DpadSprite").activeSelf);
		Assert.Null(Find("JoystickSprite"));
	}
}
