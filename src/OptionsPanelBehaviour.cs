/*
 * Shows and flips three stored settings: sound, music and steering, each defaulting to true. The
 * labels are set from the stored values each time the panel is enabled, and again after each
 * toggle. In any scene other than index 0, the running SoundManager or TouchSteering is told to
 * apply the change straight away.
 */
using UnityEngine;

public class OptionsPanelBehaviour : MonoBehaviour 
{
	public UIButton music;
	public UIButton sound;
	public UIButton steering;
	public UIButton back;

	void OnEnable ()
	{
		if (PlayerPrefsX.GetBool("sound", true)) {
			sound.GetComponentInChildren<UILabel>().text = "sound on";
		} else {
			sound.GetComponentInChildren<UILabel>().text = "sound off";
		}

		if (PlayerPrefsX.GetBool("music", true)) {
			music.GetComponentInChildren<UILabel>().text = "music on";
		} else {
			music.GetComponentInChildren<UILabel>().text = "music off";
		}

		// true means joystick, false means d-pad.
		if (PlayerPrefsX.GetBool("steering", true)) {
			steering.GetComponentInChildren<UILabel>().text = "steering - joystick";
		} else {
			steering.GetComponentInChildren<UILabel>().text = "steering - d-pad";
		}
	}

	public void ToggleSound()
	{
		PlayerPrefsX.SetBool("sound", !PlayerPrefsX.GetBool("sound", true));

		if (PlayerPrefsX.GetBool("sound")) {
			sound.GetComponentInChildren<UILabel>().text = "sound on";
		} else {
			sound.GetComponentInChildren<UILabel>().text = "sound off";
		}

		// if in game, tell soundmanager
		if (Application.loadedLevel != 0) {
			SingletonBehaviour<SoundManager>.Instance.RefreshSettings();
		}
	}

	public void ToggleMusic()
	{
		PlayerPrefsX.SetBool("music", !PlayerPrefsX.GetBool("music", true));

		if (PlayerPrefsX.GetBool("music")) {
			music.GetComponentInChildren<UILabel>().text = "music on";
		} else {
			music.GetComponentInChildren<UILabel>().text = "music off";
		}

		// if in game, tell soundmanager
		if (Application.loadedLevel != 0) {
			SingletonBehaviour<SoundManager>.Instance.RefreshSettings();
		}
	}

	public void ToggleSteering()
	{
		PlayerPrefsX.SetBool("steering", !PlayerPrefsX.GetBool("steering", true));
		
		if (PlayerPrefsX.GetBool("steering")) {
			steering.GetComponentInChildren<UILabel>().text = "steering - joystick";
		} else {
			steering.GetComponentInChildren<UILabel>().text = "steering - d-pad";
		}

		// if in game, refresh steering 
		if (Application.loadedLevel != 0) {
			FindObjectOfType<TouchSteering>().RefreshSteeringOption();
		}
	}
}
