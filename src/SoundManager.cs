/*
 * Reads the stored sound and music switches, both defaulting to on, and sets the pop and music
 * volumes to full or silent; RefreshSettings reapplies them.
 */
using UnityEngine;
using Stuff;

public class SoundManager : SingletonBehaviour<SoundManager> 
{
	public AudioSource music;
	public AudioSource pop;

	void Start()
	{
		//Sound settings
		if (PlayerPrefsX.GetBool ("sound",true)) {
			pop.volume =1;
		}
		else {
			pop.volume =0;
		}
		
		//Music settings
		if (PlayerPrefsX.GetBool ("music",true)) {
			music.volume =1;
		}
		else {
			music.volume =0;
		}

	}

	public void RefreshSettings()
	{
		Start();
	}
		
}
