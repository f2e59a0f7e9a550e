using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script is used to equip random items on click.
/// Used for testing purposes mainly.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;
	const int MAX_QUALITY = 12;

	void OnClick ()
	{
		if (equipment == null) return;

		// The all items database is the one with index 0 (loaded first)
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int index = Random.Range(0, items.Count);
		InvBaseItem item = items[index];
		// The list position is passed as the item id, matching the database only if ids follow
		// list order.
		InvGameItem gi = new InvGameItem(index, item);
		gi.quality = (InvGameItem.Quality)(Random.Range(0, MAX_QUALITY));
		gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		equipment.Equip(gi);
	}
}
