using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board: blocks[y, x], row 0 at the top.
/// </summary>
public class BlockManager : MonoBehaviour
{
	public enum Type
	{
		SameColorRelease = 20,
		Slow,
		Bomb,
		CrossRelease,
	}

	/// <summary>The items the player takes into the next stage.</summary>
	public static List<Type> startCreateBlocks = new List<Type>();

	public Block[,] blocks;
	public int blockTotalX;
	public int blockTotalY;
	public List<Block.Attribute> blockAttributeList = new List<Block.Attribute>();
	public Block blockBase;

	public int fallTotal;
	public bool judgeFlag;
	public int swapTotal;
	public bool releaseFlag;
	public int releaseTotal;
	public int releaseFinish;
	public int resetBlockCount;
	public Block catchBlockPrev;
	public Block swapBlockPrev;
	public bool stopFlag;
	public bool swapEndFlag;
	public int comboCount;
	public int jewelCount;
	public int magic1;
	public int magic3;

	public float hintTime = 5f;
	public Block hintBlockA;
	public Block hintBlockB;
	public UISprite hintMark;

	public List<string> spriteNames = new List<string>();
	public List<int> colorReleaseCounts = new List<int>();
	public List<Material> particleMaterials = new List<Material>();
	public Material slowBlockExplosionMaterial;
	public Material plateExplosionMaterial;
	public List<string> plateSpriteNames = new List<string>();
	public int plateTotal;
	public int enemyTotal;
	public bool bossFlag;
	public List<BossGauge> bossGauges = new List<BossGauge>();
	public int clearBlockATotal;
	public int clearBlockAExist;
	public int clearBlockBTotal;
	public int clearBlockBExist;
	public int clearBlockCTotal;
	public int clearBlockCExist;
	public int clearBlockExist;
	public string onSpriteNameCrossRelease;
	public Camera eyeCamera;

	public List<CallMethod> judgeTimingCallMethodList = new List<CallMethod>();
	public List<CallMethod> comboFinishCallMethodList = new List<CallMethod>();
	public List<CallMethod> swapSuccessCallMethodList = new List<CallMethod>();

	public BlockEffect rainbowBlockEffect;
	public BlockEffect damageEffect;
	public BlockEffect lineXReleaseEffect;
	public BlockEffect lineYReleaseEffect;
	public BlockEffect nineReleaseEffect;
	public BlockEffect timeBombBlockEffect;

	public void AddReleaseScore(Block block)
	{
	}

	public void BlockReleaseAndCreate(int x, int y)
	{
	}

	public bool CheckNotLineMoveType(Block block)
	{
		return false;
	}

	public void CreateBlocks()
	{
	}

	public void CreateBossGauge(string spriteName, Block block)
	{
	}

	public string GetTimeBombSprite(int count)
	{
		return string.Empty;
	}

	public void SetChangeFlagTrue()
	{
	}

	public void SetMoves5Left()
	{
	}

	public void SlowStart(float scale, float time)
	{
	}

	public void SlowStart(float scale, float time, bool item)
	{
	}
}
