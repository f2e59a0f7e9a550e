using UnityEngine;

// name: the inventory item it drops and is built from; id: its index in Map.blocks.
[System.Serializable]
public class Block
{
	public string name;
	[HideInInspector]
	public int id;
}
