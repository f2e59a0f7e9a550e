/*
 * Loads an ad at start and, when Escape is released, quits the app unless the ad wrapper reports
 * handling the back press.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{

	void Start(){
		StartApp.StartAppWrapper.loadAd();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			if(!StartApp.StartAppWrapper.onBackPressed( name ))
			{
				exit();
			}
		}
	}

	
	void exit()
	{
		Application.Quit();
	}
}
