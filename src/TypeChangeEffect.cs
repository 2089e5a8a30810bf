/// <summary>
/// The effect of a block changing its type.
/// </summary>
public static class TypeChangeEffect
{
	public static void Create(Block block)
	{
	}
}
