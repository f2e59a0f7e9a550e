/*
 * Runs whole-game flows through the menu, pause and inventory buttons and checks world loading,
 * saving and resuming. It also calls the MapIO chunk save and load methods directly.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	static Transform Player => Find("Player").transform;

	[Fact]
	public void NewWorldLoads()
	{
		Engine.Load(0);
		Frames();
		Run("tap StartButton");
		// The loading sprite shows at once. The hotbar stays hidden for the first frames, then
		// appears within a second as the sprite goes. A new world stores its seed under "map0seed"
		// and puts the player on the ground at (0, 0).
		Assert.True(Find("LoadingSprite").activeSelf);
		Frames(3);
		Assert.Null(Find("HotbarPanel"));
		Run("wait 1");
		Assert.Null(Find("LoadingSprite"));
		Assert.NotNull(Find("HotbarPanel"));
		Assert.True(PlayerPrefs.HasKey("map0seed"));
		Assert.Equal(Map.Instance.GetGroundHeight(0, 0), Player.position.y);
		Run("wait 4");
		Assert.NotEmpty(Object.FindObjectsOfType<MobBehaviour>());
	}

	[Fact]
	public void QuitAndResumeKeepsBlocksAndPose()
	{
		StartGame();
		Map m = Map.Instance;
		// The cell just below the ground at (3, 3) is cleared, and planks facing X_MINUS are
		// placed on the ground at (-5, 7). "key d" adds three logs, which come back as log3 in
		// Hotbar0.
		var dug = new Vector3i(3, m.GetGroundHeight(3, 3) - 1, 3);
		var built = new Vector3i(-5, m.GetGroundHeight(-5, 7), 7);
		m.SetBlock(new BlockData(), dug);
		m.SetBlock(new BlockData(m.GetBlockByName("planks"), BlockDirection.X_MINUS), built);
		Player.position = new Vector3(2, 70, -4);
		Player.rotation = Quaternion.Euler(0, 90, 0);
		Run("key d");
		Run("tap PauseButton");
		// After quitting, the menu offers RESUME, and the new Map instance must hold the same
		// blocks, player position and rotation.
		Run("tap QuitButton");
		Frames();
		Assert.Equal("RESUME", Find("StartButtonLabel").GetComponent<UILabel>().text);
		Run("tap StartButton");
		Run("wait 1");
		m = Map.Instance;
		Assert.False(GameStateManager.pause);
		Assert.Equal("log3", InventoryTests.At("Hotbar0"));
		Assert.Null(m.GetBlock(dug).block);
		Assert.Equal("planks", m.GetBlock(built).block.name);
		Assert.Equal(BlockDirection.X_MINUS, m.GetBlock(built).GetDirection());
		Assert.Equal(new Vector3(2, 70, -4), Player.position);
		Assert.True(Quaternion.Euler(0, 90, 0) == Player.rotation);
	}

	[Fact]
	public void InGameMenus()
	{
		StartGame();
		// Pausing hides the hotbar, and opening the inventory pauses as well; each button toggles
		// its state back.
		Run("tap PauseButton");
		Assert.True(GameStateManager.pause);
		Assert.Null(Find("HotbarPanel"));
		Run("tap PauseOptionsButton");
		Assert.NotNull(Find("OptionsPanel"));
		Run("tap OptionsBackButton");
		Assert.Null(Find("OptionsPanel"));
		// In game the more-games button asks for an interstitial, which shows in console output.
		Assert.Contains("ShowInterstitial", Log(() => Run("tap MoreGamesButton")));
		Run("tap ResumeButton");
		Assert.False(GameStateManager.pause);
		Assert.Null(Find("PausePanel"));
		Assert.NotNull(Find("HotbarPanel"));
		Run("tap InventoryButton");
		Assert.True(GameStateManager.pause);
		Assert.NotNull(Find("InventoryPanel"));
		Assert.NotNull(Find("Crafting3x3"));
		Run("tap InventoryButton");
		Assert.False(GameStateManager.pause);
		Assert.Null(Find("InventoryPanel"));
	}

	[Fact]
	public void MapIOChunkSaveAndLoad()
	{
		// A new save removes the stored player position key and records the seed.
		PlayerPrefs.SetInt("ppos", 1);
		MapIO.NewMapSave(0, 4321);
		Assert.False(PlayerPrefs.HasKey("ppos"));
		Assert.Equal(4321, MapIO.GetMapSeed(0));
		Engine.Load(1);
		Map m = Map.Instance;
		var pos = new Vector3i(1, 2, -3);
		// Two chunks beside pos are registered as well, but only pos is saved, so the column at
		// (0, -3) reads as unsaved.
		foreach (var c in new[] { pos, new Vector3i(0, 2, -3), new Vector3i(1, 2, -2) })
			m.chunks[c] = new Chunk { position = c };
		m.SetBlock(new BlockData(4, BlockDirection.X_MINUS), new Vector3i(21, 38, -41));
		m.SetBlock(new BlockData(2, 0), new Vector3i(15, 33, -46));
		m.SetBlock(new BlockData(1, 0), new Vector3i(20, 32, -32));
		MapIO.SaveChunk(0, pos, m.chunks[pos]);
		MapIO.Save(0);
		Assert.True(PlayerPrefsX.GetBoolArray("map0sc")[33 + 64 * (2 + 8 * 29)]);
		MapIO.GetMapSeed(0);
		Assert.True(MapIO.IsChunkSaved(0, 1, 2, -3));
		Assert.False(MapIO.IsColumnSaved(0, 0, -3));
		Assert.Equal(-1, PlayerPrefsX.GetIntArray("map0 1 2 -3 blockData")[0]);
		// Clearing the chunks first means the blocks checked below come from the saved data.
		m.chunks.Clear();
		var s = MapIO.LoadChunk(0, pos);
		Assert.Equal("planks", s[6][6][8].block.name);
		Assert.Equal(BlockDirection.X_MINUS, s[6][6][8].GetDirection());
		Assert.Equal("stone", s[0][1][3].block.name);
		Assert.Equal("dirt", s[5][0][17].block.name);
		Assert.Null(s[1][0][1].block);
	}
}
