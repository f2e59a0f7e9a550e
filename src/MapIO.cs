/*
 * Persists map state in PlayerPrefs: a saved marker and seed per map, a table of which chunks have
 * been written, and per-chunk block ID and orientation arrays, plus the player's pose and
 * inventory. GetMapSeed loads the chunk table, which IsChunkSaved and SaveChunk then read and
 * update in memory, and Save writes it back. Chunk data passes through static scratch arrays
 * shared by every call.
 */
using UnityEngine;

public class MapIO : MonoBehaviour {
	public const int SIZE_X_BITS = 4;
	public const int SIZE_Y_BITS = 4;
	public const int SIZE_Z_BITS = 4;
	public const int SIZE_X = (1 << SIZE_X_BITS) + 2;
	public const int SIZE_Y = 1 << SIZE_Y_BITS;
	public const int SIZE_Z = (1 << SIZE_Z_BITS) + 2;

	/// <summary>
	/// The 18×16×18 grid, 5184 cells, holds a chunk plus a one-block border on x and z.
	/// </summary>
	static int[] blockIDflatArray = new int[SIZE_X * SIZE_Y * SIZE_Z];
	static int[] blockOrientFlatArray = new int[SIZE_X * SIZE_Y * SIZE_Z];
	static BlockData[][][] array3d = GnatMisc.CreateJaggedArray<BlockData[][][]>(new int[]{SIZE_X, SIZE_Y, SIZE_Z});
	/// <summary>
	/// Holds one flag per chunk: 64 in x, 8 in y and 64 in z, 32768 in all.
	/// </summary>
	static bool[] savedChunks = new bool[64 * 8 * 64];

	public static bool IsMapSaved (int mapID) {
		return PlayerPrefs.GetInt("map" + mapID, -1) != -1;
	}

	public static void NewMapSave(int mapID, int seed) {
		// Clears every PlayerPrefs key, including other maps, the player pose and the inventory,
		// before writing the new map's keys.
		PlayerPrefs.DeleteAll();

		for(int i = 0; i < 32768; i++)
			savedChunks[i] = false;

		PlayerPrefsX.SetBoolArray("map" + mapID + "sc", savedChunks);
		PlayerPrefs.SetInt("map" + mapID + "seed", seed);
		PlayerPrefs.SetInt("map" + mapID, 1);
	}

	public static Vector3 playerPosition {
		get { return PlayerPrefsX.GetVector3("ppos"); }
		set { PlayerPrefsX.SetVector3("ppos", value); }
	}

	public static Quaternion playerRotation {
		get { return PlayerPrefsX.GetQuaternion("prot"); }
		set { PlayerPrefsX.SetQuaternion("prot", value); }
	}

	public static void Save (int mapID = 0) {
		PlayerPrefsX.SetBoolArray("map" + mapID + "sc", savedChunks);
	}

	public static int GetMapSeed(int mapID) {
		// Also loads this map's chunk table into the shared array used by IsChunkSaved and
		// SaveChunk.
		savedChunks = PlayerPrefsX.GetBoolArray("map" + mapID + "sc");
		return PlayerPrefs.GetInt("map" + mapID + "seed");
	}

	public static bool IsChunkSaved(int mapID, int cx, int cy, int cz) {
		// cx and cz are offset by 32, so chunks -32 to 31 in x and z and 0 to 7 in y fit. For
		// example, chunk (0,0,0) maps to 32 + 64*(8*32) = 16416.
		return savedChunks[cx + 32 + 64*(cy + 8*(cz + 32))];
	}

	public static bool IsColumnSaved(int mapID, int cx, int cz) {
		for(int i = 0; i < 8; i++)
			if(IsChunkSaved(mapID, cx, i, cz))
				return true;
		return false;
	}

	public static void SaveChunk(int mapID, Vector3i position, Chunk chunk) {
		int ccx = position.x;
		int ccy = position.y;
		int ccz = position.z;

		savedChunks[ccx + 32 + 64*(ccy + 8*(ccz + 32))] = true;

		for(int x = 0; x < SIZE_X; x++){
			for(int y = 0; y < SIZE_Y; y++){
				for(int z = 0; z < SIZE_Z; z++){
					// Local x and z are shifted by -1, so the saved grid takes in the border
					// blocks on either side of the chunk.
					BlockData block = Map.Instance.GetBlock(Chunk.ToWorldPosition(position, new Vector3i(x-1,y,z-1)));
					if(block.block == null) {
						// -1 marks an empty cell in both arrays, and LoadChunk reads it back as a
						// null block. For example, cell (1,0,1) is at index 1 + 18*(0 + 16*1) =
						// 289.
						blockIDflatArray[x + SIZE_X * (y + SIZE_Y * z)] = -1;
						blockOrientFlatArray[x + SIZE_X * (y + SIZE_Y * z)] = -1;
					}
					else {
						blockIDflatArray[x + SIZE_X * (y + SIZE_Y * z)] = block.GetBlockID();
						blockOrientFlatArray[x + SIZE_X * (y + SIZE_Y * z)] = (byte)block.GetDirection();
					}
				}
			}
		}

		PlayerPrefsX.SetIntArray("map" + mapID + " " + ccx + " " + ccy + " " + ccz + " blockData", blockIDflatArray);
		PlayerPrefsX.SetIntArray("map" + mapID + " " + ccx + " " + ccy + " " + ccz + " orientData", blockOrientFlatArray);
	}

	public static BlockData[][][] LoadChunk(int mapID, Vector3i position) {
		int ccx = position.x;
		int ccy = position.y;
		int ccz = position.z;

		// array3d is overwritten in place, so every call returns the same object, and the next
		// load changes it.
		blockIDflatArray = PlayerPrefsX.GetIntArray("map" + mapID + " " + ccx + " " + ccy + " " + ccz + " blockData");
		blockOrientFlatArray = PlayerPrefsX.GetIntArray("map" + mapID + " " + ccx + " " + ccy + " " + ccz + " orientData");

		for(int x = 0; x < SIZE_X; x++){
			for(int y = 0; y < SIZE_Y; y++){
				for(int z = 0; z < SIZE_Z; z++){
					if(blockIDflatArray[x + SIZE_X * (y + SIZE_Y * z)] == -1)
						array3d[x][y][z].block = null;
					else
						array3d[x][y][z] = new BlockData(blockIDflatArray[x + SIZE_X * (y + SIZE_Y * z)], (BlockDirection)blockOrientFlatArray[x + SIZE_X * (y + SIZE_Y * z)]);
				}
			}
		}

		return array3d;
	}

	public static void SaveInventory(int[] invdata) {
		PlayerPrefsX.SetIntArray("invdata", invdata);
	}

	public static int[] LoadInventory() {
		return PlayerPrefsX.GetIntArray("invdata", 0, InventoryManager.Instance.inventorySlots.Length);
	}

}
