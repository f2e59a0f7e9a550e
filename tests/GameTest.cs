using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and cleared PlayerPrefs; the engine's state is static.
public abstract class GameTest
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
		Scenes.Register();
		Engine.Reset();
		UnityEngine.Random.seed = 1;
	}

	protected static void Frames(int count = 1)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(1 / 60f);
	}

	// Runs an example command line, as a user types it.
	protected static void Run(string line) => Program.Run(line.Split(' '));

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static string Log(Action action)
	{
		var output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	// Starts a new game from the menu and waits until the world is loaded.
	protected static void StartGame()
	{
		Engine.Load(0);
		Frames();
		Run("tap StartButton");
		Run("wait 1");
		Assert.True(WorldGenerator.Instance.doneInitialLoading);
	}
}
