/*
 * Keeps the world as chunks keyed by chunk position and reads or writes single cells by world
 * position, split with Chunk's shift and mask. A read outside any loaded chunk gives air, and a
 * write there is dropped. Awake sets each block's id to its index in blocks, the index that
 * BlockData's id constructor looks up. SaveGame writes every chunk and then the map, records the
 * player's pose in MapIO and saves the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : SingletonBehaviour<Map>
{
	public Block[] blocks;
	public Dictionary<Vector3i, Chunk> chunks = new Dictionary<Vector3i, Chunk>();

	void Awake()
	{
		for (int i = 0; i < blocks.Length; i++)
			blocks[i].id = i;
	}

	public BlockData GetBlock(Vector3i world)
	{
		Chunk c;
		Vector3i l = Chunk.ToLocalPosition(world);
		return chunks.TryGetValue(Chunk.ToChunkPosition(world), out c) ? c.blocks[l.x, l.y, l.z] : new BlockData();
	}

	public void SetBlock(BlockData block, Vector3i world)
	{
		Chunk c;
		Vector3i l = Chunk.ToLocalPosition(world);
		if (chunks.TryGetValue(Chunk.ToChunkPosition(world), out c))
			c.blocks[l.x, l.y, l.z] = block;
	}

	public Block GetBlockByName(string name)
	{
		return System.Array.Find(blocks, b => b.name == name);
	}

	// The y above the top solid block of the column, 0 when it has none.
	public int GetGroundHeight(int x, int z)
	{
		for (int y = 127; y >= 0; y--)
			if (GetBlock(new Vector3i(x, y, z)).block != null) return y + 1;
		return 0;
	}

	public static Vector3i ToVector3i(Vector3 world)
	{
		// FloorToInt turns -0.5 into -1, where a cast would give 0.
		return new Vector3i(Mathf.FloorToInt(world.x), Mathf.FloorToInt(world.y), Mathf.FloorToInt(world.z));
	}

	public void SaveGame()
	{
		foreach (Chunk c in chunks.Values)
			MapIO.SaveChunk(0, c.position, c);
		MapIO.Save(0);
		Transform player = FindObjectOfType<Steering>().transform;
		MapIO.playerPosition = player.position;
		MapIO.playerRotation = player.rotation;
		InventoryManager.Instance.SaveInventory();
	}
}
