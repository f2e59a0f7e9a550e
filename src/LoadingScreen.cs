/*
 * Shows the loading sprite and checks every frame until the world generator reports that its first
 * load is done.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	public GameObject loadingSprite;

    IEnumerator Start()
    {
		loadingSprite.SetActive(true);

		while (! SingletonBehaviour<WorldGenerator>.Instance.doneInitialLoading) {
			yield return null;
		}

		loadingSprite.SetActive(false);
    }
}
