/*
 * Runs a simpler menu using delegate buttons: start loads scene index 1, reset clears PlayerPrefs,
 * and the label shows RESUME when map 0 is saved.
 */
using UnityEngine;


public class MainMenuManager : MonoBehaviour 
{
	public ButtonWithDelegate start_button;
	public ButtonWithDelegate reset_button;

	public TextMesh startButtonLabel;
	
	private void OnStartButtonClicked()
	{
		Application.LoadLevel(1);
	}

	private void OnResetButtonClicked()
	{
		PlayerPrefs.DeleteAll();
		startButtonLabel.text = "START";
	}
	
	void Start () 
	{
		// Handlers are attached in Start, so touches only work from then on.
		start_button.OnTouchAction += OnStartButtonClicked;
		reset_button.OnTouchAction += OnResetButtonClicked;

		if (MapIO.IsMapSaved(0))
		{
			startButtonLabel.text = "RESUME";
		}
	}
}
