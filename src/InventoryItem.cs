/*
 * Adds stacking, a long-press "lock" and crafting hooks to a draggable item. A press held past 0.5
 * s with less than 25 units of drag makes this the manager's locked item and blocks dragging.
 * Tapping a same-named item or an empty slot then moves one unit out of the locked stack. Dropping
 * onto an occupied slot either merges same-named stacks or swaps the two items. Each drop ends
 * with a crafting refresh across the whole hierarchy.
 */
using UnityEngine;

public class InventoryItem : UIDragDropItem
{
	public string itemName;
	[HideInInspector]
	public int prefabIndex; // for inventory saving
	public int maxStackCount = 1;
	public int craftingBulk = 1;
	public CraftingPattern craftingPattern;
	[HideInInspector]
	public CraftingGrid daddyCraftingGrid;

	/// <summary>
	/// Changing the count through stackCount sends UpdateInventoryData to the parent, which must
	/// have a receiver or SendMessage reports an error.
	/// </summary>
	private int mStackCount = 1;

	private UILabel countLabel;
	private SpringPosition springPosition;

	private float totalDistanceTravelled;

	private bool draggingLocked = true;

	public int stackCount {
		get { return mStackCount;}
		set {
			mStackCount = value; 
			transform.parent.SendMessage("UpdateInventoryData", SendMessageOptions.RequireReceiver);
		}
	}

	private void Awake ()
	{
		// Used when a slot encodes this item into the save data.
		prefabIndex = SingletonBehaviour<InventoryManager>.Instance.GetItemPrefabIndexByName(itemName);
		countLabel = GetComponentInChildren<UILabel>();
		springPosition = GetComponent<SpringPosition>();

		if (countLabel == null) {
			countLabel = GetComponentInChildren<UILabel>();
		}

		// Single-unit items hide their count label.
		if (maxStackCount == 1) {
			countLabel.alpha = 0f;
		} else {
			countLabel.alpha = 1f;
		}
	}
	/// <summary>
	/// Runs every frame. An item whose count has dropped below 1 clears the lock and destroys
	/// itself, so stacks emptied elsewhere vanish here.
	/// </summary>
	public void UpdateCount()
	{
		if (countLabel == null) {
			countLabel = GetComponentInChildren<UILabel>();
		}
		countLabel.text = stackCount.ToString("0");

		if (stackCount < 1) {
			SingletonBehaviour<InventoryManager>.Instance.lockedItem = null;
			Debug.Log(this);
			Destroy(this.gameObject);
		}
	}

	private void Update()
	{
		UpdateCount();

		// draggingLocked is cleared on each press, so the lock can only be set during a held
		// press.
		if (!draggingLocked && RealTime.time - mPressTime > 0.5f && totalDistanceTravelled < 25f)
		{
			draggingLocked = true;
			SingletonBehaviour<InventoryManager>.Instance.lockedItem = this;
		}
	}
	protected override void OnDragDropStart() 
	{
		// A locked item stays in place and cannot be dragged.
		if (!draggingLocked) {
			base.OnDragDropStart();
			SingletonBehaviour<InventoryManager>.Instance.lockedItem = null;
		}
	}

	protected override void OnDragDropMove(Vector3 delta) 
	{
		totalDistanceTravelled += delta.magnitude;
		base.OnDragDropMove(delta);
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		if (springPosition == null) {
			springPosition = GetComponent<SpringPosition>();
		}


		// if there is already an item in the slot, we have to handle this
		if (surface != null && surface.GetComponentInChildren<InventoryItem>() != null) {
			InventoryItem otherItem = surface.GetComponentInChildren<InventoryItem>();

			Transform parent = this.mParent;

			base.OnDragDropRelease(surface);

			// Same name: this item goes back to its origin slot and pours units into the other
			// item. Example: maxStackCount 10, other 7, this 5, so the other becomes 10 and this
			// keeps 2. With a sum within the maximum, this item reaches 0 and UpdateCount destroys
			// it.
			if (otherItem.itemName == itemName) {
				transform.parent = parent;
				NGUITools.MarkParentAsChanged(gameObject);

				// if we have too much stacks
				if (otherItem.stackCount + stackCount > maxStackCount) {
					stackCount = otherItem.stackCount + stackCount - maxStackCount;
					otherItem.stackCount = maxStackCount;
				} else {
					otherItem.stackCount += stackCount;
					stackCount = 0;
				}
			} else {
				// Different item: the other one moves into the origin slot, so the two swap.
				otherItem.transform.parent = parent;
				otherItem.GetComponent<SpringPosition>().enabled = true;
				NGUITools.MarkParentAsChanged(surface);
			}
		} else {
			base.OnDragDropRelease(surface);
		}

		// Dropping the crafting preview pays for it, and the reference is cleared so this only
		// happens once.
		if (surface != null && daddyCraftingGrid != null) {
			daddyCraftingGrid.SubstractResources();
			daddyCraftingGrid = null;
		}

		transform.root.BroadcastMessage("RefreshCraftingPattern");

		// Snaps the item to the centre of whatever slot now holds it.
		transform.localPosition = Vector3.zero;
	}

	private void OnPress(bool pressed)
	{
		draggingLocked = false;
		
		if (pressed)
		{
			mPressTime = RealTime.time;
			totalDistanceTravelled = 0f;
			transform.parent.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
		}
		else
		{
			// A quick tap on a same-named, non-full stack while a stack is locked moves one unit
			// from the locked stack to this one.
			if (RealTime.time - mPressTime < 0.5f && SingletonBehaviour<InventoryManager>.Instance.lockedItem != null && SingletonBehaviour<InventoryManager>.Instance.lockedItem.itemName == this.itemName && stackCount < maxStackCount) {
				SingletonBehaviour<InventoryManager>.Instance.lockedItem.stackCount--;
				stackCount++;
			}
			transform.parent.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
			// Keeps the long-press timer in Update from firing after release.
			mPressTime = float.MaxValue;
		}
	}
}
