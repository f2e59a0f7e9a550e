/*
 * Tracks which hotbar slot is selected, and the item in it, and moves this highlight object onto
 * that slot. Each frame it takes the item from the selected slot and, when the item changes, tells
 * ToolInHand to refresh.
 */
using UnityEngine;
using System.Collections;

public class HotBarSelection : SingletonBehaviour<HotBarSelection> 
{
	public InventoryItem selectedItem;
	public InventorySlot selectedSlot;

	private InventoryItem lastSelectedItem;

	/// <summary>
	/// Waits one frame so InventoryManager.Start has built inventorySlots. hotbarIndex is the first
	/// hotbar slot.
	/// </summary>
	private IEnumerator Start()
	{
		yield return null;

		transform.position = SingletonBehaviour<InventoryManager>.Instance.inventorySlots[SingletonBehaviour<InventoryManager>.Instance.hotbarIndex].transform.position;
		selectedItem = SingletonBehaviour<InventoryManager>.Instance.inventorySlots[SingletonBehaviour<InventoryManager>.Instance.hotbarIndex].inventoryItem;
		selectedSlot = SingletonBehaviour<InventoryManager>.Instance.inventorySlots[SingletonBehaviour<InventoryManager>.Instance.hotbarIndex];
	}

	private void Update()
	{
		if (selectedSlot != null) {
			selectedItem = selectedSlot.inventoryItem;
		}

		// Compares with the previous frame, so RefreshTool runs once per change and not every
		// frame.
		if (lastSelectedItem != selectedItem) {
			SingletonBehaviour<ToolInHand>.Instance.RefreshTool();
		}

		lastSelectedItem = selectedItem;
	}
}
