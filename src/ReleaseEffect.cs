/// <summary>
/// The effect of a block being cleared.
/// </summary>
public static class ReleaseEffect
{
	public static void Create(Block block)
	{
	}
}
