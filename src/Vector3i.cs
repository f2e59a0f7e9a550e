/// <summary>
/// Integer cell or chunk position and chunk key. Its hash xors x with y shifted 10 bits and z
/// shifted 20 bits.
/// </summary>
public struct Vector3i
{
	public int x, y, z;

	public Vector3i(int x, int y, int z)
	{
		this.x = x; this.y = y; this.z = z;
	}

	public static Vector3i operator +(Vector3i a, Vector3i b)
	{
		return new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3i operator -(Vector3i a, Vector3i b)
	{
		return new Vector3i(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public override int GetHashCode()
	{
		return x ^ y << 10 ^ z << 20;
	}
}
