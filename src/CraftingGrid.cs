/*
 * Builds a crafting preview from the items sitting in this grid's slots and charges the
 * ingredients when that preview is taken. RefreshCraftingPattern copies each slot's item into
 * itemsArray, reduces them to a trimmed CraftingPattern and compares it with every prefab's own
 * pattern in the inventory manager. On a match it puts one instance of the result under
 * itemSpawnPoint and gives it a reference back to this grid. When that instance is dropped
 * somewhere, InventoryItem calls SubstractResources and then broadcasts a new refresh. Awake has
 * to fill the slot array before any refresh runs.
 */
using UnityEngine;

public class CraftingGrid : MonoBehaviour
{
	private UIGrid grid;
	private InventorySlot[] slots;

	public CraftingPattern pattern;
	public InventoryItem[] itemsArray;

	private InventoryItem itemToSpawn;
	private InventoryItem spawnedItem;
	public Transform itemSpawnPoint;

	/// <summary>
	/// Slots are the UIGrid's children in grid order, so slot i matches pattern cell i.
	/// </summary>
	private void Awake()
	{
		if (grid == null) {
			grid = GetComponent<UIGrid>();
		}

		slots = new InventorySlot[grid.GetChildList ().size];
		for (int i = 0; i < slots.Length; i++) {
			slots[i] = grid.GetChildList ()[i].GetComponent<InventorySlot>();
		}
	}

	/// <summary>
	/// Takes one unit from each ingredient. The stackCount setter notifies the parent slot, so the
	/// saved data stays current. DestroyImmediate removes a used-up item at once, so the refresh
	/// that the drop handler broadcasts next no longer finds it in its slot.
	/// </summary>
	public void SubstractResources() 
	{
		foreach (var item in itemsArray) {
			if (item != null) {
				item.stackCount--;
				if(item.stackCount == 0) {
					DestroyImmediate(item.gameObject);
				}
			}
		}
		// The preview that was just taken now belongs to the player, so the next refresh must not
		// destroy it.
		spawnedItem = null;
		itemToSpawn = null;
	}

	public void RefreshCraftingPattern()
	{
		itemToSpawn = null;
		itemsArray = new InventoryItem[slots.Length];
		for (int i = 0; i < slots.Length; i++) {
			itemsArray[i] = slots[i].inventoryItem;
		}

		// Prefabs are checked in array order, and the first match wins.
		pattern = new CraftingPattern(itemsArray);

		// check all prefabs
		foreach(var itemPrefab in SingletonBehaviour<InventoryManager>.Instance.itemPrefabs) {
			if(itemPrefab.craftingPattern.Compare(pattern)) {
				itemToSpawn = itemPrefab;
				Debug.Log(itemToSpawn.itemName);
				break;
			}
		}

		// A new preview replaces any earlier one, and its stack is set to the prefab's
		// craftingBulk.
		if(itemToSpawn != null && itemToSpawn != spawnedItem) {
			if(spawnedItem != null) {
				Debug.Log(this);
				Destroy(spawnedItem.gameObject);
			}
			spawnedItem = NGUITools.AddChild(itemSpawnPoint.gameObject, itemToSpawn.gameObject).GetComponent<InventoryItem>();
			spawnedItem.stackCount = spawnedItem.craftingBulk;
			spawnedItem.daddyCraftingGrid = this;
		}

		// With no matching recipe left, an existing preview is removed.
		if (itemToSpawn == null && spawnedItem != null) {
			Debug.Log (this);
			Destroy (spawnedItem.gameObject);
		}
	}
}

/// <summary>
/// Holds a grid layout reduced to the smallest rectangle that contains every non-empty cell, so the
/// same shape matches wherever it is placed.
/// </summary>
[System.Serializable]
public class CraftingPattern
{
	public InventoryItem[] pattern;
	public bool verticalPattern;

	public CraftingPattern(InventoryItem[] inPattern) {
		int firstCol = int.MaxValue, lastCol = int.MinValue;
		int firstRow = int.MaxValue, lastRow = int.MinValue;

		// Nine cells are read as a 3x3 grid, and any other length as 2 columns.
		int rowLength = (inPattern.Length == 9) ? 3 : 2;

		// Finds the bounding box. Example: in a 3x3 grid with items at 1 and 4, the rows run 0..1
		// and the column is 1, so numRows=2 and numCols=1.
		for (int i = 0; i < inPattern.Length; i++) {
			if(inPattern[i] != null) {
				if(i / rowLength < firstRow) {
					firstRow = i / rowLength;
				}
				if(i % rowLength < firstCol) {
					firstCol = i % rowLength;
				}
				if(i / rowLength > lastRow) {
					lastRow = i / rowLength;
				}
				if(i % rowLength > lastCol) {
					lastCol = i % rowLength;
				}
			}
		}

		// An empty grid gives one null cell instead of an empty array.
		if (firstCol == int.MaxValue) {
			pattern = new InventoryItem[1];
			return;
		}
		int numRows = lastRow - firstRow + 1;
		int numCols = lastCol - firstCol + 1;

		pattern = new InventoryItem[numRows * numCols];

		// Marks shapes taller than wide, so two shapes with the same cell count but swapped
		// dimensions compare as different. The 2x1 example above is vertical.
		if (numRows > numCols) {
			verticalPattern = true;
		} else {
			verticalPattern = false;
		}
			
		// Copies the cells inside the box row by row, which for the example gives [item1, item4].
		int j = 0;
		for (int i = 0; i < inPattern.Length; i++) {
			if(i / rowLength >= firstRow && i % rowLength >= firstCol && i / rowLength <= lastRow && i % rowLength <= lastCol) {
				pattern[j] = inPattern[i];
				j++;
			}
		}
	}

	public bool craftableIn4x4 { get { return (pattern.Length > 3); } }

	/// <summary>
	/// Patterns match when they have the same length, the same orientation and the same itemName in
	/// every cell, with empty cells only matching empty cells.
	/// </summary>
	public bool Compare(CraftingPattern other) {
		if (other == null) {
			return false;
		}

		if (pattern.Length != other.pattern.Length) {
			return false;
		}
		if (other.verticalPattern != this.verticalPattern) {
			return false;
		}

		for (int i = 0; i < pattern.Length; i++) {
			if (pattern[i] == null && other.pattern[i] == null) {
				continue;
			}

			if((pattern[i] == null) != (other.pattern[i] == null)) {
				return false;
			}

			if (pattern[i].itemName != other.pattern [i].itemName) {
				return false;
			}
		}

		return true;
	}
}
