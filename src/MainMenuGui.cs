/*
 * Drives the main menu: a bottom ad banner, a review prompt, the start or resume button, a data
 * reset and the switching between panels. Every switch first sends PlayForward to all three panels
 * and then PlayReverse to the chosen one, so only that panel is shown.
 */
using UnityEngine;

public class MainMenuGui : MonoBehaviour 
{
	public GameObject startButton;
	public GameObject resetButton;
	public GameObject optionsPanel;
	public GameObject startPanel;
	public GameObject mainPanel;

	public void OnStartButtonClicked()
	{
		// Removes the banner before loading scene index 1.
		StartApp.StartAppWrapper.removeBanner (StartApp.StartAppWrapper.BannerPosition.BOTTOM);
		Application.LoadLevel(1);
	}

	public void HideAllPanels()
	{
		mainPanel.SendMessage ("PlayForward");
		startPanel.SendMessage ("PlayForward");
		optionsPanel.SendMessage ("PlayForward");
	}

	public void ShowStartPanel()
	{
		HideAllPanels ();
		startPanel.SendMessage ("PlayReverse");
	}

	public void ShowOptionsPanel()
	{
		HideAllPanels ();
		optionsPanel.SendMessage ("PlayReverse");
	}

	public void ShowMainPanel()
	{
		HideAllPanels ();
		mainPanel.SendMessage ("PlayReverse");
	}

	public void OnResetButtonClicked()
	{
		// Clears all PlayerPrefs, which afterwards no longer reports a save, so the button reads
		// START again.
		PlayerPrefs.DeleteAll();
		startButton.GetComponentInChildren<UILabel>().text = "START";
	}

	void Awake()
	{
	}

	void Start () 
	{
		StartApp.StartAppWrapper.addBanner (StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
		EtceteraAndroid.askForReview (1, 0, 1, "Please rate our app 5 stars", "If you like our game, please rate it 5 stars! Your support helps us develop this game further. Thank you", false);

		// A saved map 0 turns the start button into RESUME.
		if (MapIO.IsMapSaved(0))
		{
			startButton.GetComponentInChildren<UILabel>().text = "RESUME";
		}

		ShowMainPanel ();
	}

	public void MoreGamesButtonPressed()
	{
		StartApp.StartAppWrapper.showAd ();
		StartApp.StartAppWrapper.loadAd ();
	}
}
