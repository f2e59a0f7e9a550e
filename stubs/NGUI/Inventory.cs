// Replacement for the NGUI plug-in: the inventory example's item database, items and equipment.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>
	/// Matches the plain id in every database; NGUI's takes the database id from the high 16 bits.
	/// </summary>
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
	public int id;
	public string name;
	public int minItemLevel = 1, maxItemLevel = 50;
	public Slot slot;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		this.id = id;
		baseItem = bi;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[8];
	public InvGameItem[] equippedItems { get { return mItems; } }

	public InvGameItem Equip(InvGameItem item)
	{
		int i = (int)item.baseItem.slot;
		InvGameItem old = mItems[i];
		mItems[i] = item;
		return old;
	}
}
