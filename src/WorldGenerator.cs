using UnityEngine;
using System.Collections;

public class WorldGenerator : SingletonBehaviour<WorldGenerator>
{
	public bool doneInitialLoading;

	// Fills the chunk columns within one chunk of the origin, one column a frame.
	IEnumerator Start()
	{
		bool saved = MapIO.IsMapSaved(0);
		if (!saved) MapIO.NewMapSave(0, Random.Range(0, 100000));
		int off = MapIO.GetMapSeed(0) % 10000;
		Map map = Map.Instance;
		BlockData air = new BlockData(), grass = new BlockData(map.GetBlockByName("grass"), 0),
			dirt = new BlockData(map.GetBlockByName("dirt"), 0), stone = new BlockData(map.GetBlockByName("stone"), 0);
		for (int cx = -1; cx <= 1; cx++)
			for (int cz = -1; cz <= 1; cz++)
			{
				for (int cy = 0; cy < 8; cy++)
				{
					Vector3i pos = new Vector3i(cx, cy, cz);
					Chunk chunk = new Chunk { position = pos };
					// MapIO keeps a one-cell border of the neighbours around the 16 x 16 inside.
					BlockData[][][] s = MapIO.IsChunkSaved(0, cx, cy, cz) ? MapIO.LoadChunk(0, pos) : null;
					for (int x = 0; x < Chunk.SIZE_X; x++)
						for (int z = 0; z < Chunk.SIZE_Z; z++)
						{
							Vector3i w = Chunk.ToWorldPosition(pos, new Vector3i(x, 0, z));
							int h = 50 + (int)(20 * Mathf.PerlinNoise((w.x + off) * 0.05f, (w.z + off) * 0.05f));
							for (int y = 0; y < Chunk.SIZE_Y; y++)
								chunk.blocks[x, y, z] = s != null ? s[x + 1][y][z + 1] : w.y + y >= h ? air
									: w.y + y == h - 1 ? grass : w.y + y >= h - 4 ? dirt : stone;
						}
					map.chunks[pos] = chunk;
				}
				yield return null;
			}
		Transform player = FindObjectOfType<Steering>().transform;
		// The pose is saved with the chunks, so a map that was never saved to has none yet.
		if (saved && MapIO.IsColumnSaved(0, 0, 0))
		{
			player.position = MapIO.playerPosition;
			player.rotation = MapIO.playerRotation;
		}
		else
			player.position = new Vector3(0.5f, map.GetGroundHeight(0, 0), 0.5f);
		doneInitialLoading = true;
	}
}
