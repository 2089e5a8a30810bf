using System.Collections;
using UnityEngine;

/// <summary>
/// A block changing its type: after a flash it takes its changeType and the board is judged again.
/// </summary>
public static class TypeChangeEffect
{
	public static void Create(Block block)
	{
		block.bonusParticle.Play();
		block.blockManager.StartCoroutine(Finish(block));
	}

	static IEnumerator Finish(Block block)
	{
		yield return new WaitForSeconds(ReleaseEffect.Time);
		BlockManager manager = block.blockManager;
		block.releaseFlag = false;
		block.SetType(block.changeType);
		manager.releaseFinish--;
		manager.judgeFlag = true;
	}
}
