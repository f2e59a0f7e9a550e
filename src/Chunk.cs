/// <summary>
/// A cube of BlockData whose sides are powers of two taken from MapIO's bit counts, with
/// conversions between world, chunk and local cells. The chunk comes from a shift and the local
/// cell from a mask. With 16 cells a side, world x 17 is chunk 1, local 1, and world -1 is local
/// 15.
/// </summary>
public class Chunk
{
	public const int SIZE_X = 1 << MapIO.SIZE_X_BITS;
	public const int SIZE_Y = 1 << MapIO.SIZE_Y_BITS;
	public const int SIZE_Z = 1 << MapIO.SIZE_Z_BITS;

	public Vector3i position;
	public BlockData[,,] blocks = new BlockData[SIZE_X, SIZE_Y, SIZE_Z];

	public static Vector3i ToWorldPosition(Vector3i chunkPosition, Vector3i localPosition)
	{
		return new Vector3i(chunkPosition.x * SIZE_X, chunkPosition.y * SIZE_Y, chunkPosition.z * SIZE_Z) + localPosition;
	}

	// The arithmetic shift rounds down, so -1 lies in chunk -1.
	public static Vector3i ToChunkPosition(Vector3i world)
	{
		return new Vector3i(world.x >> MapIO.SIZE_X_BITS, world.y >> MapIO.SIZE_Y_BITS, world.z >> MapIO.SIZE_Z_BITS);
	}

	public static Vector3i ToLocalPosition(Vector3i world)
	{
		return new Vector3i(world.x & (SIZE_X - 1), world.y & (SIZE_Y - 1), world.z & (SIZE_Z - 1));
	}
}
