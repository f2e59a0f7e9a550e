using UnityEngine;

public class GameStateManager : SingletonBehaviour<GameStateManager>
{
	public static bool pause;
	public int hitpoints = 6, hunger = 6;
	private float hungerTime;

	void Awake()
	{
		// The flag is static: quitting to the title from the pause menu leaves it set.
		pause = false;
	}

	void Update()
	{
		if (pause) return;
		hungerTime += Time.deltaTime;
		if (hungerTime < 30) return;
		hungerTime -= 30;
		if (hunger > 0) hunger--;
	}
}
