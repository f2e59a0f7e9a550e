using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void NewGameLoads()
	{
		StartGame();
		Assert.Equal(0, Engine.errors);
	}
}
