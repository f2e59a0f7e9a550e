/*
 * Switches the game's UI panels on and off and keeps GameStateManager.pause in step with the pause
 * menu and the inventory. On start every panel is hidden, and the hotbar appears only once the
 * world generator reports its initial load is done. The pause menu, the inventory and the options
 * panel each check the others before opening.
 */
using UnityEngine;
using System.Collections;

public class InventoryGuiManager : SingletonBehaviour<InventoryGuiManager> {
	public UIPanel inventoryPanel;
	public UIPanel crafting2x2;
	public UIPanel crafting3x3;
	public UIPanel hotbar;
	public UIPanel pausePanel;
	public UIPanel optionsPanel;

	IEnumerator Start () {
		// Hiding is deferred by two frames, so the panels stay active through their first frames.
		yield return null;
		yield return null;
		HideEverything();
		while(!WorldGenerator.Instance.doneInitialLoading) {
			yield return null;
		}
		hotbar.gameObject.SetActive(true);
	}

	public void HideEverything () {
		inventoryPanel.gameObject.SetActive(false);
		crafting2x2.gameObject.SetActive(false);
		crafting3x3.gameObject.SetActive(false);
		hotbar.gameObject.SetActive(false);
		pausePanel.gameObject.SetActive(false);
		optionsPanel.gameObject.SetActive(false);
	}

	public void ShowOptions () {
		if(WorldGenerator.Instance.doneInitialLoading) {
			optionsPanel.gameObject.SetActive(true);
		}
	}

	public void HideOptions () {
		optionsPanel.gameObject.SetActive(false);
	}

	public void QuitToTitle () {
		Map.Instance.SaveGame();
		Application.LoadLevel(0);
	}

	public void ShowPauseMenu () {
		if(pausePanel.gameObject.activeInHierarchy) return;
		HideEverything();
		pausePanel.gameObject.SetActive(true);
		// Rewinding the tween before playing makes the position tween run from its start each time
		// the menu opens.
		pausePanel.GetComponent<TweenPosition>().ResetToBeginning();
		pausePanel.GetComponent<TweenPosition>().Play();
		GameStateManager.pause = true;
	}

	public void HidePauseMenu () {
		if(!pausePanel.gameObject.activeInHierarchy) return;
		pausePanel.gameObject.SetActive(false);
		hotbar.gameObject.SetActive(true);
		GameStateManager.pause = false;
	}

	public void MoreGames () {
		MobilecoreController.instance.ShowIntertittiesAd ();
	}

	public void ToggleInventory () {
		if(pausePanel.gameObject.activeInHierarchy || optionsPanel.gameObject.activeInHierarchy) return;
		// The pause flag doubles as the inventory's open state, so the inventory and 3×3 crafting
		// panels open and close together with it.
		GameStateManager.pause = !GameStateManager.pause;
		inventoryPanel.gameObject.SetActive(GameStateManager.pause);
		crafting3x3.gameObject.SetActive(GameStateManager.pause);
	}
}
