/*
 * Spawns a starting set of mobs around the camera once the world has loaded, taking each spawn
 * point's height from the ground. A candidate point whose ground height is outside the water level
 * to 127 is skipped, not retried, so fewer mobs may appear.
 */
using UnityEngine;
using System.Collections;

public class MobSpawnController : SingletonBehaviour<MobSpawnController> {
	private const int WATER_LEVEL = 50;
	
	public GameObject bulbaPrefab;
	public GameObject chariPrefab;

	IEnumerator Start () {
		// wait till map generation is over before starting
		yield return new WaitForSeconds(3);
		while(!WorldGenerator.Instance.doneInitialLoading) yield return null;
		// 3 neutral then 2 hostile mobs, 5 to 15 m from the player, on dry ground
		for(int i = 0; i < 5; i++) {
			// Rotating forward by a random yaw gives a horizontal direction, which the random
			// distance then scales.
			Vector3 p = Camera.main.transform.position + Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward * Random.Range(5f, 15f);
			Vector3i v = Map.ToVector3i(p);
			p.y = Map.Instance.GetGroundHeight(v.x, v.z);
			if(!IsInRange(p.y, WATER_LEVEL, 127)) continue;
			if(i < 3) SpawnNeutral(p); else SpawnHostile(p);
		}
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
