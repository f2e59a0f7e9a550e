/*
 * Seeds a saved inventory, starts a game with the inventory open and checks slots after taps,
 * drags and key presses. Each saved entry is item id * 64 + stack count, with 0 for an empty slot.
 * The asserts show id 3 as log and id 4 as planks, index 1 as Slot1, and indexes from 6 on as
 * Hotbar0, Hotbar1 and so on. At reads a slot as name plus count, or "" when the slot holds no
 * item.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	internal static string At(string slot)
	{
		var t = Find(slot).transform;
		var i = t.childCount > 0 ? t.GetChild(0).GetComponent<InventoryItem>() : null;
		return i == null ? "" : i.itemName + i.stackCount;
	}

	static void Start(params int[] data)
	{
		// The second argument is the map seed, which WorldTests reads back; the data is padded to
		// ten entries so slots not given load empty.
		MapIO.NewMapSave(0, 1);
		var d = new int[10];
		data.CopyTo(d, 0);
		MapIO.SaveInventory(d);
		StartGame();
		Run("tap InventoryButton");
	}

	[Fact]
	public void LoadAddAndSave()
	{
		Start(0, 3 * 64 + 31, 0, 0, 0, 0, 4 * 64 + 32);
		Assert.Equal("log31", At("Slot1"));
		Assert.Equal("planks32", At("Hotbar0"));
		// "key d" adds three logs: one fills Slot1 to the 32 cap and two go to Hotbar1 rather than
		// to the empty Slot0.
		Run("key d");
		Assert.Equal("log32", At("Slot1"));
		Assert.Equal("log2", At("Hotbar1"));
		Assert.Equal("", At("Slot0"));
		// "key a" saves the inventory: 224 = 3 * 64 + 32 for Slot1, 288 = 4 * 64 + 32 for Hotbar0
		// and 194 = 3 * 64 + 2 for Hotbar1.
		Run("key a");
		Assert.Equal(new[] { 0, 224, 0, 0, 0, 0, 288, 194, 0, 0 }, PlayerPrefsX.GetIntArray("invdata"));
	}

	[Fact]
	public void DragMovesMergesAndSwaps()
	{
		Start(3 * 64 + 20, 3 * 64 + 20, 4 * 64 + 5, 0, 3 * 64 + 5);
		Run("drag Slot0 Slot3");
		Assert.Equal("", At("Slot0"));
		Assert.Equal("log20", At("Slot3"));
		// Merging 20 logs onto 20 caps the target at 32 and leaves 8 in the source. Merging 5 onto
		// 8 fits whole and empties Slot4. Different items swap places.
		Run("drag Slot3 Slot1");
		Assert.Equal("log32", At("Slot1"));
		Assert.Equal("log8", At("Slot3"));
		Run("drag Slot4 Slot3");
		Assert.Equal("", At("Slot4"));
		Assert.Equal("log13", At("Slot3"));
		Run("drag Slot2 Slot3");
		Assert.Equal("planks5", At("Slot3"));
		Assert.Equal("log13", At("Slot2"));
	}

	[Fact]
	public void LongPressLocksAndSplits()
	{
		Start(3 * 64 + 3, 0, 0, 3 * 64 + 32);
		// Holding the press for one second locks the stack and tints it green. Each tap then moves
		// one item from it into the tapped slot, and a full slot of 32 takes nothing. The lock
		// ends once the source is empty.
		Run("press Slot0");
		Run("wait 1");
		Run("release Slot0");
		var locked = InventoryManager.Instance.lockedItem;
		Assert.Equal("log", locked.itemName);
		Assert.True(Color.green == locked.GetComponent<UIButton>().defaultColor);
		Run("tap Slot3");
		Assert.Equal("log32", At("Slot3"));
		Assert.Equal("log3", At("Slot0"));
		Run("tap Slot1");
		Assert.Equal("log1", At("Slot1"));
		Assert.Equal("log2", At("Slot0"));
		Run("tap Slot1");
		Assert.Equal("log2", At("Slot1"));
		Run("tap Slot2");
		Assert.Equal("log1", At("Slot2"));
		Assert.Equal("", At("Slot0"));
		Assert.Null(InventoryManager.Instance.lockedItem);
	}

	[Fact]
	public void HotbarTapSelectsTool()
	{
		// Hotbar0 is selected at start; tapping an empty hotbar slot leaves no item in hand.
		Start(0, 0, 0, 0, 0, 0, 4 * 64 + 5, 0, 3 * 64 + 3);
		Assert.Equal("planks", ToolInHand.Instance.currentItem.itemName);
		Run("tap Hotbar2");
		Assert.Equal("log", ToolInHand.Instance.currentItem.itemName);
		Run("tap Hotbar1");
		Assert.Null(ToolInHand.Instance.currentItem);
	}

	[Fact]
	public void CraftingShowsAndTakesResult()
	{
		Start(3 * 64 + 2, 0, 4 * 64 + 1, 4 * 64 + 1);
		// Two logs in the middle cell show four planks, and taking the result uses up one log.
		// Planks in cells 3 and 4 match nothing, while planks in cells 1 and 4 give sticks.
		Run("drag Slot0 Crafting3x3_4");
		Assert.Equal("planks4", At("Crafting3x3Result"));
		Run("drag Crafting3x3Result Slot1");
		Assert.Equal("planks4", At("Slot1"));
		Assert.Equal("log1", At("Crafting3x3_4"));
		Run("drag Crafting3x3_4 Slot0");
		Assert.Equal("", At("Crafting3x3Result"));
		Run("drag Slot2 Crafting3x3_3");
		Run("drag Slot3 Crafting3x3_4");
		Assert.Equal("", At("Crafting3x3Result"));
		Run("drag Crafting3x3_3 Crafting3x3_1");
		Assert.Equal("stick4", At("Crafting3x3Result"));
	}

	[Fact]
	public void CraftingPatternTrimsAndCompares()
	{
		Engine.Load(1);
		var p = InventoryManager.Instance.itemPrefabs;
		// Compare ignores where the filled cells sit and how large the grid is: the planks recipe
		// matches a log in the last of nine cells. Relative layout still counts, as the two
		// swapped four-cell patterns show, and no prefab matches an empty grid.
		InventoryItem l = p[3], k = p[4], n = null;
		CraftingPattern P(params InventoryItem[] a) => new CraftingPattern(a);
		Assert.True(p[4].craftingPattern.Compare(P(n, n, n, n, n, n, n, n, l)));
		Assert.True(p[5].craftingPattern.Compare(P(n, k, n, n, k, n, n, n, n)));
		Assert.False(p[5].craftingPattern.Compare(P(n, n, n, k, k, n, n, n, n)));
		Assert.False(p[4].craftingPattern.Compare(P(n, k, n, n)));
		Assert.True(P(l, n, n, k).Compare(P(l, n, n, k)));
		Assert.False(P(l, n, n, k).Compare(P(n, l, k, n)));
		Assert.DoesNotContain(p, i => i.craftingPattern.Compare(P(n, n, n, n)));
	}
}
