using UnityEngine;

/// <summary>
/// An effect shown on a block of the board.
/// </summary>
public class BlockEffect : MonoBehaviour
{
	public void Create(Block block)
	{
	}

	public void Create(Block from, Block to)
	{
	}
}
