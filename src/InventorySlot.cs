/*
 * Represents one cell that holds at most one InventoryItem as a child. It keeps the child item
 * cached, handles presses for placing single units from the locked stack and for hotbar selection,
 * and writes its content into the manager's save data. Slots with index -1 are not in the
 * manager's list, and their release refreshes the parent's crafting grid.
 */
using UnityEngine;

public class InventorySlot : MonoBehaviour
{
	public bool isHotbarSlot;

	public int index = -1; // used as index for my inventory array
	private float pressTime;
	/// <summary>
	/// Re-checks the children on every read, so code running before this frame's Update still gets
	/// the current item.
	/// </summary>
	public InventoryItem inventoryItem {get {
		if (lastChildCount != transform.childCount) {
			if(transform.childCount == 1) {
				mInventoryItem = transform.GetChild(0).GetComponent<InventoryItem>();
			} else {
				mInventoryItem = null;
			}
		}

		if (transform.childCount == 1 && transform.GetChild(0) != lastChild) {
			mInventoryItem = transform.GetChild(0).GetComponent<InventoryItem>();
		}
		return mInventoryItem;
	}}
	
	public InventoryItem mInventoryItem;
	private int lastChildCount;
	private Transform lastChild;

	// automatically generate information about which item is currently in the slot
	// -> only removal and addition to and from the slot has to be taken care of
	void Update()
	{
		if (lastChildCount != transform.childCount) {
			if(transform.childCount == 1) {
				mInventoryItem = transform.GetChild(0).GetComponent<InventoryItem>();
			} else {
				mInventoryItem = null;
			}
		}

		if (transform.childCount == 1 && transform.GetChild(0) != lastChild) {
			mInventoryItem = transform.GetChild(0).GetComponent<InventoryItem>();
		}

		if (transform.childCount > 0) {
			lastChild = transform.GetChild (0);
		} else {
			lastChild = null;
		}
		lastChildCount = transform.childCount;
	}

	private void OnPress(bool ispressed)
	{
		if (ispressed) {
			pressTime = RealTime.time;

			// Pressing an empty slot while a stack is locked moves one unit there as a new prefab
			// instance.
			if (SingletonBehaviour<InventoryManager>.Instance.lockedItem != null && transform.childCount == 0) {
				SingletonBehaviour<InventoryManager>.Instance.lockedItem.stackCount -= 1;
				NGUITools.AddChild(this.gameObject, SingletonBehaviour<InventoryManager>.Instance.GetLockedItemPrefab());
			}
		} else {
			// A tap under 0.25 s on a hotbar slot selects it, even when empty, and moves the
			// highlight. It is ignored while a stack is locked.
			if (isHotbarSlot && RealTime.time - pressTime < 0.25f && SingletonBehaviour<InventoryManager>.Instance.lockedItem == null) {
				if(transform.childCount > 0) {
					SingletonBehaviour<HotBarSelection>.Instance.selectedItem = inventoryItem;
					SingletonBehaviour<HotBarSelection>.Instance.selectedSlot = this;
				} else {
					SingletonBehaviour<HotBarSelection>.Instance.selectedItem = null;
					SingletonBehaviour<HotBarSelection>.Instance.selectedSlot = this;
				}

				SingletonBehaviour<HotBarSelection>.Instance.transform.position = transform.position;
			}
			// Slots outside the inventory belong to a crafting grid, whose object receives the
			// message.
			if (index == -1) {
				transform.parent.SendMessage("RefreshCraftingPattern");
			}
		}
	}

	public void UpdateInventoryData()
	{
		if (index >= 0) {
			if (transform.childCount > 0) {
				// Encodes the slot as prefabIndex * 64 + stackCount, the same format
				// InventoryManager.Start decodes.
				SingletonBehaviour<InventoryManager>.Instance.inventoryData[index] = transform.GetChild(0).GetComponent<InventoryItem>().prefabIndex * 64 + transform.GetChild(0).GetComponent<InventoryItem>().stackCount;
			} else {
				SingletonBehaviour<InventoryManager>.Instance.inventoryData[index] = 0;
			}
		}
	}
}
