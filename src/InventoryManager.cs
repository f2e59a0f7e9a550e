/*
 * Keeps the inventory: item prefabs, every slot (main grid first, then hotbar), the locked stack
 * and the save data. Start numbers the slots, loads the saved int per slot and creates items from
 * it. SaveInventory has each slot re-encode itself before writing. AddItem puts one unit into the
 * first partial stack of that name, or else into the first empty slot, searching the hotbar first.
 */
using UnityEngine;
using System.Linq;

public class InventoryManager : SingletonBehaviour<InventoryManager>
{
	public InventoryItem[] itemPrefabs;
	public UIGrid inventoryGrid;
	public UIGrid hotbarGrid;
	/// <summary>
	/// Each value is prefabIndex * 64 + stackCount, and 0 means empty. Example: prefab 3 with 10
	/// units is 202, and 202/64=3, 202%64=10.
	/// </summary>
	public int[] inventoryData; // contains for each slot two informations: the prefabindex of the item and its stackcount

	[HideInInspector]
	public int hotbarIndex;

	private InventoryItem mLockedItem;
	public InventoryItem lockedItem {
		get { return mLockedItem; }

		// The locked stack is tinted green, and the previous one goes back to white.
		set { 
			if (value != null) {
				if (mLockedItem != null) {
					mLockedItem.GetComponent<UIButton>().defaultColor = Color.white;
				}
				mLockedItem = value;
				mLockedItem.GetComponent<UIButton>().defaultColor = Color.green;
			} else {
				if (mLockedItem != null) {
					mLockedItem.GetComponent<UIButton>().defaultColor = Color.white;
				}
				mLockedItem = value;
			}
		}
	}

	[HideInInspector]
	public InventorySlot[] inventorySlots;

	void Start()
	{
		// The inventory cells come first in the array, so their count is the index of the first
		// hotbar slot.
		hotbarIndex = inventoryGrid.GetChildList().size;

		Transform[] allCells = inventoryGrid.GetChildList().ToArray().Concat(hotbarGrid.GetChildList().ToArray()).ToArray();

		inventorySlots = new InventorySlot[allCells.Length];
		for (int i = 0; i < allCells.Length; i++) {
			inventorySlots[i] = allCells[i].GetComponent<InventorySlot>();
		}

		// These indexes are what slots use to write into inventoryData.
		for (int i = 0; i < inventorySlots.Length; i++) {
			inventorySlots[i].index = i;
		}

		inventoryData = MapIO.LoadInventory();

		for (int i = 0; i < inventorySlots.Length; i++) {
			if(inventoryData[i] > 0)
			{
				GameObject go = NGUITools.AddChild(inventorySlots[i].gameObject, itemPrefabs[inventoryData[i]/64].gameObject);
				// The new item's stackCount setter makes the slot re-encode the value.
				go.GetComponent<InventoryItem>().stackCount = inventoryData[i]%64; // first 6 bit are the stackcount, overflow = not allowed, rest is prefabindex
			}
		}
	}

	public void SaveInventory()
	{
		foreach (InventorySlot inventorySlot in inventorySlots) {
			inventorySlot.UpdateInventoryData();
		}
		MapIO.SaveInventory(inventoryData);
	}

	private void Update()
	{
		// The A key saves, and the D key adds three logs.
		if (Input.GetKeyDown("a")) {
			SaveInventory();
		}

		if (Input.GetKeyDown("d")) {
			AddItem ("log");
			AddItem ("log");
			AddItem ("log");
		}
	}

	public GameObject GetItemPrefabByName(string itemName)
	{
		foreach(var item in itemPrefabs)
		{
			if(item.itemName == itemName)
			{
				return item.gameObject;
			}
		}
		return null;
	}

	public GameObject GetLockedItemPrefab()
	{
		return GetItemPrefabByName(lockedItem.itemName);
	}

	public int GetItemPrefabIndexByName(string itemName)
	{
		for (int i = 0; i < itemPrefabs.Length; i++) {
			if(itemPrefabs[i].itemName == itemName)
			{
				return i;
			}
		}
		// -1 is the result for an unknown name.
		return -1; // panic
	}

	public void AddItem(string itemname)
	{
		InventorySlot slot = FindFirstAvailableSlotWithItem(itemname);

		// panic, inventory is Full
		if (slot == null) {
			return;
		}

		// A new item starts at a count of one.
		if (slot.inventoryItem != null) {
			slot.inventoryItem.stackCount += 1;
		} else {
			NGUITools.AddChild(slot.gameObject, GetItemPrefabByName(itemname));
		}
	}

	public InventorySlot FindFirstAvailableSlotWithItem(string itemName)
	{
		int currentBest = int.MaxValue;
		int anyEmptySlot = int.MaxValue;
		for (int i = 0; i < inventorySlots.Length; i++) {
			// Starts at hotbarIndex and wraps around. Example: with 20 inventory and 5 hotbar
			// slots, the order is 20..24, then 0..19.
			int offsetIndex = (i + hotbarIndex) % inventorySlots.Length;

			if(inventorySlots[offsetIndex].transform.childCount > 0) {
				if(inventorySlots[offsetIndex].inventoryItem.itemName == itemName) {
					if(inventorySlots[offsetIndex].inventoryItem.stackCount < inventorySlots[offsetIndex].inventoryItem.maxStackCount) {
						if(currentBest == int.MaxValue) {
							currentBest = offsetIndex;
						}
					}
				}
			} else {
				if(anyEmptySlot == int.MaxValue) {
					anyEmptySlot = offsetIndex;
				}
			}
			// Stops once both a partial stack and an empty slot are known. A partial stack wins
			// over an empty slot.
			if(anyEmptySlot != int.MaxValue && currentBest != int.MaxValue) {
				break;
			}
		}

		if(currentBest != int.MaxValue) {
			return inventorySlots[currentBest];
		} else if (anyEmptySlot != int.MaxValue) {
			return inventorySlots[anyEmptySlot];
		} else {
			return null;
		}
	}
}
