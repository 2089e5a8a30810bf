using System.Collections;
using UnityEngine;

/// <summary>
/// A block being cleared: it bursts and shrinks, then leaves its cell (or, for a type that
/// changes when released, becomes that type).
/// </summary>
public static class ReleaseEffect
{
	public const float Time = 0.25f;

	public static void Create(Block block)
	{
		BlockManager manager = block.blockManager;
		if(block.type == (int)BlockManager.Type.Normal)
		{
			manager.colorReleaseCounts[block.blockColor]++;
		}
		block.particle.Play();
		iTween.ScaleTo(block.sprite.gameObject, iTween.Hash("scale", Vector3.zero, "time", Time, "islocal", true));
		manager.StartCoroutine(Finish(block));
	}

	static IEnumerator Finish(Block block)
	{
		yield return new WaitForSeconds(Time);
		BlockManager manager = block.blockManager;
		manager.releaseFinish--;
		Block.Attribute attribute = manager.blockAttributeList[block.type];
		if(attribute.releaseChangeType.Count > 0)
		{
			block.releaseFlag = false;
			block.SetType(attribute.releaseChangeType[0]);
			block.sprite.transform.localScale = manager.blockAttributeList[block.type].spriteScale;
			manager.judgeFlag = true;
		}
		else
		{
			manager.BlockReleaseAndCreate(block.indexX, block.indexY);
		}
	}
}
