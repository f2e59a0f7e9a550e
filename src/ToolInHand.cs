/*
 * Keeps the hotbar's selected item and digs the block under the cursor. StartDigging adds
 * Time.deltaTime on each call and restarts its count when the aimed cell changes. Called every
 * frame, it clears the block after digTime, about 30 frames of 1/60 s. It then adds the block's
 * name to the inventory and replays the hand tween.
 */
using UnityEngine;

public class ToolInHand : SingletonBehaviour<ToolInHand>
{
	public InventoryItem currentItem;
	public Transform miningdicator;
	public TweenPosition handTween;
	public float digTime = 0.5f;
	private float digTimer;
	private Vector3i? digCell;

	public void RefreshTool()
	{
		currentItem = HotBarSelection.Instance.selectedItem;
	}

	public void StartDigging()
	{
		miningdicator.gameObject.SetActive(true);
		Vector3i hit, front;
		if (!Builder.Instance.GetCursor(out hit, out front)) {
			digTimer = 0;
			return;
		}
		if (!digCell.Equals(hit)) {
			digCell = hit;
			digTimer = 0;
		}
		digTimer += Time.deltaTime;
		if (digTimer < digTime) return;
		digTimer = 0;
		BlockData b = Map.Instance.GetBlock(hit);
		Map.Instance.SetBlock(new BlockData(), hit);
		InventoryManager.Instance.AddItem(b.block.name);
		PlaceBlock();
	}

	public void StopDigging()
	{
		digTimer = 0;
		miningdicator.gameObject.SetActive(false);
	}

	public void ResetTweens()
	{
		handTween.ResetToBeginning();
	}

	public void PlayTweens()
	{
		handTween.PlayForward();
	}

	public void PlaceBlock()
	{
		ResetTweens();
		PlayTweens();
	}
}
