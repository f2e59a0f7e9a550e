/// <summary>
/// The four horizontal facings of a placed block, stored in one byte.
/// </summary>
public enum BlockDirection : byte
{
	Z_PLUS, X_PLUS, Z_MINUS, X_MINUS
}
