/*
 * Register hands Engine the builder for scene 0, the menu, and for scene 1, the game. Small
 * helpers make a named object at a local position, add a component, and wire a UIButton's onClick
 * to a method named by string, with a child label. Menu builds tweened panels and a separate touch
 * menu of collider buttons. Game builds item prefabs, the inventory, crafting, hotbar and pause
 * UI, the world objects, the mob prefabs, and the player with its HUD.
 */
using UnityEngine;

// The two scenes, built as Unity loads them: named objects, their components and the fields that the
// inspector sets. Prefabs lie under an inactive object. There is no art: sprites and meshes are blank.
public static class Scenes
{
	public static void Register()
	{
		Engine.Register(0, Menu);
		Engine.Register(1, Game);
	}

	/// <summary>
	/// The parent is set first, so x, y and z are local to it, or world coordinates when it is
	/// null.
	/// </summary>
	static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return New(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// The method is named by string, so renaming a method on the target needs the string here
	/// changed too.
	/// </summary>
	static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, string label = "")
	{
		var b = Add<UIButton>(name, parent);
		if (target != null)
			b.onClick.Add(new EventDelegate(target, method));
		Add<UILabel>(name + "Label", b.transform).text = label;
		return b;
	}

	/// <summary>
	/// Only to is set, to the hidden place; from keeps its default. Playing forward moves the panel
	/// there over 0.25 s, which is 15 host frames.
	/// </summary>
	static Transform Panel(string name, Transform parent, Vector3 hidden)
	{
		var t = Add<TweenPosition>(name, parent);
		t.to = hidden;
		t.duration = 0.25f;
		return t.transform;
	}

	/// <summary>
	/// The three toggles call the OptionsPanelBehaviour added to the panel itself. The back button
	/// calls the given method, ShowMainPanel in the menu and HideOptions in the game.
	/// </summary>
	static void Options(Transform panel, MonoBehaviour back, string method)
	{
		var o = panel.gameObject.AddComponent<OptionsPanelBehaviour>();
		o.music = Button("MusicButton", panel, o, "ToggleMusic");
		o.sound = Button("SoundButton", panel, o, "ToggleSound");
		o.steering = Button("SteeringButton", panel, o, "ToggleSteering");
		o.back = Button("OptionsBackButton", panel, back, method, "back");
	}

	static Camera OrthographicCamera(string name)
	{
		var c = Add<Camera>(name, null, 0, 0, -10);
		c.orthographic = true;
		return c;
	}

	static T WithCollider<T>(string name, int layer, float x, float y, Vector3 size) where T : Component
	{
		var t = Add<T>(name, null, x, y);
		t.gameObject.layer = layer;
		t.gameObject.AddComponent<Collider>().size = size;
		return t;
	}

	static void Menu()
	{
		var root = New("UIRoot").transform;
		var gui = root.gameObject.AddComponent<MainMenuGui>();
		// The hiding places lie 1000 units off: the main panel upward, the start panel to the
		// right, the options panel to the left.
		gui.mainPanel = Panel("MainPanel", root, new Vector3(0, 1000, 0)).gameObject;
		gui.startPanel = Panel("StartPanel", root, new Vector3(1000, 0, 0)).gameObject;
		gui.optionsPanel = Panel("OptionsPanel", root, new Vector3(-1000, 0, 0)).gameObject;
		Button("PlayButton", gui.mainPanel.transform, gui, "ShowStartPanel", "play");
		Button("OptionsButton", gui.mainPanel.transform, gui, "ShowOptionsPanel", "options");
		Button("MoreGamesButton", gui.mainPanel.transform, gui, "MoreGamesButtonPressed", "more games");
		gui.startButton = Button("StartButton", gui.startPanel.transform, gui, "OnStartButtonClicked", "START").gameObject;
		gui.resetButton = Button("ResetButton", gui.startPanel.transform, gui, "OnResetButtonClicked", "reset").gameObject;
		Button("BackButton", gui.startPanel.transform, gui, "ShowMainPanel", "back");
		Options(gui.optionsPanel.transform, gui, "ShowMainPanel");

		// The 3D touch menu: a camera at the origin looking along z and buttons on the Touch layer.
		var input = Add<KleszczInputManager>("InputManager");
		input.cameras = new[] { OrthographicCamera("TouchCamera") };
		input.layermask = 1 << LayerMask.NameToLayer("Touch");
		var manager = Add<MainMenuManager>("MainMenuManager");
		// The two 4 x 1 x 1 buttons sit two units apart in y, one above the other, in front of the
		// camera at z -10.
		manager.start_button = WithCollider<ButtonWithDelegate>("TouchStart", LayerMask.NameToLayer("Touch"), 0, 1, new Vector3(4, 1, 1));
		manager.reset_button = WithCollider<ButtonWithDelegate>("TouchReset", LayerMask.NameToLayer("Touch"), 0, -1, new Vector3(4, 1, 1));
		manager.startButtonLabel = Add<TextMesh>("TouchStartLabel", manager.start_button.transform);
		manager.startButtonLabel.text = "START";
		Add<StartAppBackPlugin>("StartAppBackPlugin");
	}

	/// <summary>
	/// Each item is a template under the given parent, named by its item name, with a button, a
	/// spring and a Count label child. An item with no recipe gets an explicitly empty pattern
	/// array.
	/// </summary>
	static InventoryItem Item(string name, Transform prefabs, int maxStackCount, int craftingBulk = 1, params InventoryItem[] recipe)
	{
		var item = Add<InventoryItem>(name, prefabs);
		item.itemName = name;
		item.maxStackCount = maxStackCount;
		item.craftingBulk = craftingBulk;
		item.craftingPattern = new CraftingPattern(recipe);
		if (recipe.Length == 0)
			item.craftingPattern.pattern = new InventoryItem[0];
		item.gameObject.AddComponent<UIButton>();
		item.gameObject.AddComponent<SpringPosition>();
		Add<UILabel>("Count", item.transform);
		return item;
	}

	/// <summary>
	/// Slots are named by prefix and index, such as Slot0 to Slot5 or Hotbar0 to Hotbar3; host
	/// commands use these names.
	/// </summary>
	static Transform Slots(string name, Transform parent, string slot, int count, bool hotbar = false)
	{
		var grid = Add<UIGrid>(name, parent).transform;
		for (int i = 0; i < count; i++)
			Add<InventorySlot>(slot + i, grid).isHotbarSlot = hotbar;
		return grid;
	}

	static UIPanel Crafting(string name, Transform parent, int cells)
	{
		var panel = Add<UIPanel>(name, parent);
		// The cells are name_0 onward under the name plus Grid; Crafting2x2 gets 4 cells and
		// Crafting3x3 gets 9. The slot named name plus Result becomes the grid's itemSpawnPoint.
		var grid = Slots(name + "Grid", panel.transform, name + "_", cells).gameObject.AddComponent<CraftingGrid>();
		grid.itemSpawnPoint = Add<InventorySlot>(name + "Result", panel.transform).transform;
		return panel;
	}

	static MobBehaviour Mob(string name, Transform prefabs, bool aggressive)
	{
		var mob = WithCollider<MobBehaviour>(name, LayerMask.NameToLayer("Mob"), 0, 0, new Vector3(1, 2, 1));
		mob.transform.parent = prefabs;
		mob.isAggressive = aggressive;
		mob.animator = mob.gameObject.AddComponent<Animator>();
		mob.gameObject.AddComponent<CharacterMotor>().speed = 2;
		mob.gameObject.AddComponent<CharacterMotorSwimming>();
		mob.gameObject.AddComponent<CharacterCollider>();
		return mob;
	}

	static void Game()
	{
		var prefabs = New("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		// Log and planks are made before the items whose recipes list them. Planks and stick have
		// a crafting bulk of 4.
		var log = Item("log", prefabs, 32);
		var planks = Item("planks", prefabs, 32, 4, log);
		var items = new[] { Item("grass", prefabs, 32), Item("dirt", prefabs, 32), Item("stone", prefabs, 32), log, planks,
			Item("stick", prefabs, 32, 4, planks, null, planks, null), Item("fungus", prefabs, 8), Item("fungusred", prefabs, 8) };

		var root = New("UIRoot").transform;
		var inventory = root.gameObject.AddComponent<InventoryManager>();
		inventory.itemPrefabs = items;
		var gui = root.gameObject.AddComponent<InventoryGuiManager>();
		gui.inventoryPanel = Add<UIPanel>("InventoryPanel", root);
		inventory.inventoryGrid = Slots("InventoryGrid", gui.inventoryPanel.transform, "Slot", 6).GetComponent<UIGrid>();
		gui.crafting2x2 = Crafting("Crafting2x2", root, 4);
		gui.crafting3x3 = Crafting("Crafting3x3", root, 9);
		gui.hotbar = Add<UIPanel>("HotbarPanel", root);
		inventory.hotbarGrid = Slots("HotbarGrid", gui.hotbar.transform, "Hotbar", 4, true).GetComponent<UIGrid>();
		// Unlike the menu panels, to is the origin and from lies 1000 up, so playing forward
		// brings the pause panel down into place.
		gui.pausePanel = Panel("PausePanel", root, Vector3.zero).gameObject.AddComponent<UIPanel>();
		gui.pausePanel.GetComponent<TweenPosition>().from = new Vector3(0, 1000, 0);
		Button("ResumeButton", gui.pausePanel.transform, gui, "HidePauseMenu", "resume");
		Button("PauseOptionsButton", gui.pausePanel.transform, gui, "ShowOptions", "options");
		Button("QuitButton", gui.pausePanel.transform, gui, "QuitToTitle", "quit");
		Button("MoreGamesButton", gui.pausePanel.transform, gui, "MoreGames", "more games");
		gui.optionsPanel = Add<UIPanel>("OptionsPanel", root);
		Options(gui.optionsPanel.transform, gui, "HideOptions");
		Button("PauseButton", root, gui, "ShowPauseMenu", "pause");
		Button("InventoryButton", root, gui, "ToggleInventory", "inventory");
		Add<SprintButtonBehaviour>("SprintButton", root);
		Add<JumpButtonBehaviour>("JumpButton", root);
		Add<HotBarSelection>("HotbarSelection", root);
		var loading = Add<LoadingScreen>("LoadingScreen", root);
		loading.loadingSprite = New("LoadingSprite", loading.transform);
		var sound = Add<SoundManager>("SoundManager", root);
		sound.music = Add<AudioSource>("Music", sound.transform);
		sound.pop = Add<AudioSource>("Pop", sound.transform);
		Add<MobilecoreController>("MobilecoreController", root);

		var map = Add<Map>("Map");
		// Block names match item names, and Map.Awake gives each block its index, 0 to 4, as its
		// id. An item without a block, such as stick, makes GetBlockByName return null, so nothing
		// is built from it.
		map.blocks = new[] { new Block { name = "grass" }, new Block { name = "dirt" }, new Block { name = "stone" }, new Block { name = "log" }, new Block { name = "planks" } };
		Add<WorldGenerator>("WorldGenerator");
		Add<GameStateManager>("GameStateManager");
		Add<Builder>("Builder");
		var tool = Add<ToolInHand>("ToolInHand");
		// The hand rests at local (0.5, -0.5, 1). The tween lifts it 0.2 up and 0.2 forward over
		// 0.2 s, and PlaceBlock resets and replays it.
		tool.handTween = Add<TweenPosition>("Hand", tool.transform, 0.5f, -0.5f, 1);
		tool.handTween.from = tool.handTween.transform.localPosition;
		tool.handTween.to = tool.handTween.from + new Vector3(0, 0.2f, 0.2f);
		tool.handTween.duration = 0.2f;
		tool.miningdicator = New("MiningIndicator", tool.transform).transform;
		var spawner = Add<MobSpawnController>("MobSpawnController");
		spawner.bulbaPrefab = Mob("Bulba", prefabs, false).gameObject;
		spawner.chariPrefab = Mob("Chari", prefabs, true).gameObject;

		// The HUD: a GUI camera of 10 x 16.7 units over 800 x 480 pixels; the joystick's centre is at
		// pixels (120, 120) and the jump area's at (720, 96).
		var player = Add<CharacterMotor>("Player");
		var steering = player.gameObject.AddComponent<TouchSteering>();
		steering.guiCamera = OrthographicCamera("GuiCamera");
		// The scale is 480 / 10 = 48 pixels a unit. Pixel 120 is 2.5 units from the left edge at
		// -8.333 and from the bottom edge at -5, which gives (-5.833, -2.5). The offset (0.15,
		// 0.25) is 120 / 800 and 120 / 480.
		steering.joystickWSAD = WithCollider<HudElementController>("Joystick", LayerMask.NameToLayer("UI"), -5.833f, -2.5f, new Vector3(3, 3, 1));
		steering.joystickWSAD.tag = "Joystick_WSAD";
		steering.joystickWSAD.ScreenPositionOffset = new Vector2(0.15f, 0.25f);
		steering.joystickSprite = Add<SpriteRenderer>("JoystickSprite", steering.joystickWSAD.transform).gameObject;
		steering.dpadSprite = Add<SpriteRenderer>("DpadSprite", steering.joystickWSAD.transform).gameObject;
		// The same scale puts pixel (720, 96) at (6.667, -3), and the 2 x 2 area covers 96 x 96
		// pixels.
		WithCollider<Collider>("JumpArea", LayerMask.NameToLayer("Jump"), 6.667f, -3, new Vector3(2, 2, 1));
		steering.miningdicator = New("TouchMiningIndicator").transform;
		// The MainCamera tag makes Camera.main return this camera, which Steering pitches and
		// Builder reads to pick a block's facing.
		var eye = Add<Camera>("MainCamera", player.transform, 0, 1.6f, 0);
		eye.tag = "MainCamera";
		eye.gameObject.AddComponent<MouseLook>();
	}
}
