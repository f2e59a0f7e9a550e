// A null block is air, so default(BlockData) is an empty cell.
public struct BlockData
{
	public Block block;
	BlockDirection direction;

	public BlockData(int id, BlockDirection direction) : this(Map.Instance.blocks[id], direction)
	{
	}

	public BlockData(Block block, BlockDirection direction)
	{
		this.block = block;
		this.direction = direction;
	}

	public int GetBlockID()
	{
		return block.id;
	}

	public BlockDirection GetDirection()
	{
		return direction;
	}
}
