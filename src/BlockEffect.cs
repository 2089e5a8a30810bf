using UnityEngine;

/// <summary>
/// An effect shown over the board where a special block goes off (a rainbow, a line, a bomb, a hit
/// on a block with life left), or flying from one block to another.
/// </summary>
public class BlockEffect : MonoBehaviour
{
	[SerializeField]
	ParticleSystem effect;

	public void Create(Block block)
	{
		Create(block, block);
	}

	public void Create(Block from, Block to)
	{
		effect.transform.position = to.transform.position;
		effect.Play();
	}
}
