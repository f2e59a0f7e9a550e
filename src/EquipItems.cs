/*
 * On start, equips a new item for each configured ID found in the item database, adding the
 * equipment component if needed, then removes this script. Each item gets a random quality and a
 * level within its base item's range.
 */
using UnityEngine;

/// <summary>
/// This script is used to equip specified items on start.
/// Used for testing purposes mainly.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;
	const int MAX_QUALITY = 12;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment target = GetComponent<InvEquipment>();
			if (target == null) target = gameObject.AddComponent<InvEquipment>();

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(id, bi);
					// Integer Random.Range excludes its upper bound, so quality indices run from 0
					// to 11.
					gi.quality = (InvGameItem.Quality)(Random.Range(0, MAX_QUALITY));
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					target.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
