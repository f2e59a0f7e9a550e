using UnityEngine;
using System.Collections;

public class MobSpawnController : SingletonBehaviour<MobSpawnController> {
	private const int WATER_LEVEL = 50;
	
	public GameObject bulbaPrefab;
	public GameObject chariPrefab;

	IEnumerator Start () {
		// wait till map generation is over before starting
		yield return new WaitForSeconds(3);
	}

	public void SpawnNeutral(Vector3 position) {
		Instantiate(bulbaPrefab, position, Quaternion.identity);
	}

	public void SpawnHostile(Vector3 position) {
		Instantiate(chariPrefab, position, Quaternion.identity);
	}

	private static bool IsInRange(float val, float min, float max) {
		return val >= min && val <= max;
	}
}
