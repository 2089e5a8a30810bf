/*
 * Drives one cell of a match-style grid: its sprite motion, its special effects when cleared or
 * converted, and its overlays. A BlockManager owns the grid `blocks[y, x]`, the per-type Attribute
 * table and shared counters such as swapTotal, fallTotal and releaseTotal, and this class updates
 * those counters as it changes state. Each frame Update runs a Wait/Swap/Fall state machine that
 * moves the sprite as an offset from the block's own transform. Swaps end in SwapFinish, which
 * checks the partner's type for combinations. Clearing goes through ReleaseTweenStart or
 * TypeChangeTweenStart, which can call SpecialRelease and spread the clear to other blocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Block : MonoBehaviour
{
	
	
	//ブロックマネージャ
	public BlockManager blockManager;
	
	//データ番号
	[HideInInspector]
	public int indexX;
	/// <summary>
	/// Grid coordinates into `blockManager.blocks[indexY, indexX]`, with the row index first.
	/// </summary>
	[HideInInspector]
	public int indexY;
	
	//ランダムに発動できるアイテムの数
	private const int RandomReleaseNum = 7;
	
	//位置計算用
	private static Vector3 pos;
	
	//____________________________________________________________________________________________________
	
	
	//危険表示フラグ
	public bool dangerFlag;
	
	//アニメーションカラー
	public BreathMoveColor dangerMoveColor;
	
	//危険表示スプライト
	public UISprite danger;
	
	//エフェクトクラス
	public UnitEffectManager unitEffectManager;
	
	//ブロック状態
	private Status statusValue;
	
	//____________________________________________________________________________________________________
	
	[System.Serializable]
	public class Attribute
	{
		public UnityEngine.Material explosionMaterial;
		
		public bool clearBlockFlag;
		public bool emptyFlag;
		public bool sideReleaseFlag;
		public bool sideSpecialReleaseFlag;
		public bool lineXReleaseFlag;
		public bool lineYReleaseFlag;
		public bool sameColorReleaseFlag;
		public bool nineReleaseFlag;
		public bool specialCreateCross;
		
		/// <summary>
		/// Sprite names indexed by blockColor; ChangeBlockColor hides the sprite when the list is
		/// empty and falls back to entry 0 when the colour is out of range.
		/// </summary>
		public List<string> spriteNames = new List<string>();
		public Vector3 spriteScale = new Vector3(54, 54, 1);
		public Vector3 onSpriteScale = new Vector3(54, 54, 1);
		
		/// <summary>
		/// TypeRandom gives this type a 1-in-N chance, with 0 meaning never.
		/// </summary>
		public int autoCreateProbability;
		public string onSpriteName;
		public bool throughFlag;
		public bool autoRelease;
		public bool autoMoveFlag;
		public bool autoLongSwapFlag;
		public bool autoColorChangeFlag;
		public float slowTime;
		public bool swapPossible = true;
		public bool releasePossible = true;
		public bool swapReleaseFlag;
		public bool swapPossibleAllFlag;
		public bool enemyFlag;
		public bool bossFlag;
		public bool sameCheckFlag = true;
		public int specialCreateSameX = 100;
		public int specialCreateSameY = 100;
		public bool eatFlag;
		/// <summary>
		/// When this list is empty, releasing or converting the block also takes one point off the
		/// plate under it.
		/// </summary>
		public List<int> releaseChangeType = new List<int>();
		public bool fallFlag = true;
		public bool randomReleaseFlag;
		public bool restTouchTimeBombFlag;
		public bool restTouchEnemyFlag;
		public bool backgroundUse = true;
		/// <summary>
		/// Slow motion starts on release only if slowTime exceeds 0.1; slowScale is passed through
		/// to SlowStart.
		/// </summary>
		public float slowScale = 1;
		/// <summary>
		/// Hits needed to clear the type; a value above 1 shows the life bar unless bossFlag is
		/// set.
		/// </summary>
		public int lifePoint = 1;
		/// <summary>
		/// -1 by default; copied into the block's own timeBombCount by SetType when initLifeFlag is
		/// true, and a positive count swaps the overlay to a time-bomb sprite.
		/// </summary>
		public int timeBombCount = -1;
		/// <summary>
		/// -1 means any colour; any other value forces blockColor in SetType.
		/// </summary>
		public int onlyColor = -1;
		public BossGauge bossGauge;
		/// <summary>
		/// The swapRelease lists hold partner types; SwapFinish compares swapBlock's type (or the
		/// previous caught/swapped block's type) against them to pick a combination.
		/// </summary>
		public List<int> swapPossibleTypeList = new List<int>();
		public List<int> swapReleaseTypeCrossReleaseList = new List<int>();
		public List<int> swapReleaseTypeNineCrossReleaseList = new List<int>();
		public List<int> swapReleaseTypeNineBombList = new List<int>();
		public List<int> swapReleaseTypeSameColorList = new List<int>();
		public List<int> swapReleaseTypeSameColorLineReleaseList = new List<int>();
		public List<int> swapReleaseTypeDoubleSameColorReleaseList = new List<int>();
		public List<int> swapReleaseTypeAllReleaseList = new List<int>();
		/// <summary>
		/// Types turned into Hinder across the whole grid when a block of this type is released.
		/// </summary>
		public List<int> specialBlockToHinderList = new List<int>();
		
		public List<Material> particleMaterialList = new List<Material>();
		public List<Material> bonusParticleMaterialList = new List<Material>();
		public List<Material> bigParticleMaterialList = new List<Material>();
		/// <summary>
		/// Every entry's Send() is called, in order, when a block of this type is released.
		/// </summary>
		public List<CallMethod> releaseTweenStartMethodList = new List<CallMethod>();
		public List<CallMethod> releaseFinishMethodList = new List<CallMethod>();
	}
	
	//____________________________________________________________________________________________________
	
	//スワップフラグ
	[HideInInspector]
	public bool swapSuccess;
	//経過時間
	[HideInInspector]
	public float swapTimer;
	//入れ替え対象ブロック
	[HideInInspector]
	public Block swapBlock;
	//____________________________________________________________________________________________________
	
	//ブロック位置
	private Vector3 blockPosValue = Vector3.zero;
	
	/// <summary>
	/// Fall velocity, accelerated at -3000 units/s² and reset to zero on landing.
	/// </summary>
	private float posMoveY;
	
	/// <summary>
	/// Tween settings built once in InitMove; only the easetype entry is replaced per swap.
	/// </summary>
	private Hashtable tweenSwapTable = new Hashtable();
	private Hashtable tweenSwapLineTable = new Hashtable();
	
	/// <summary>
	/// Idle-animation timer; waitAnimationType starts at -1 so the first timeout schedules a quiet
	/// period rather than an animation.
	/// </summary>
	private	float waitAnimationTimer = 0;
	private int waitAnimationType = -1;
	
	/// <summary>
	/// Delay before a fall actually starts moving; the status setter sets it to 0.1 s on entering
	/// Fall unless a delay is still pending.
	/// </summary>
	private float fallWaitTimer;
	
	//アイテムが発動したかフラグ
	[HideInInspector]
	public bool releaseFlag;
	
	//アニメーションが重ならないように生成時に設定するフラグ
	[HideInInspector]
	public int specialCreateSameXType = -1;
	
	//レイキャスト不許可フラグ
	public bool catchForgive = true;

	public TimeGauge timeGauge;
	
	//縦横消しフラグ
	[HideInInspector]
	public bool xReleaseFlag;
	
	//爆弾消しフラグ
	public bool bombReleaseFlag;
	
	//3*3消し消しフラグ
	public bool nineBombFlag;

	//ブロックの種類
	public int type;
	
	//スプライトジェネレータ
	public UISprite sprite;
	
	//ブロックの色
	public int blockColor;

	//変化したブロック種類
	public int changeType;
	
	//背景
	public GameObject background;
	/// <summary>
	/// Overlay sprite that tracks blockPos and shows the type's onSpriteName or a time-bomb sprite.
	/// </summary>
	public UISprite hideSprite;
	
	
	
	//____________________________________________________________________________________________________
	
	public GameObject life;
	public GameObject lifeValue;
	/// <summary>
	/// Current remaining hits, compared against the Attribute's maximum to scale the life bar or
	/// boss gauge.
	/// </summary>
	public int lifePoint;
	
	public int timeBombCount;
	
	//____________________________________________________________________________________________________
	
	//パーティクル
	public ParticleSystem particle;
	
	//ボーナスパーティクル
	public ParticleSystem bonusParticle;
		
	//大パーティクル
	public ParticleSystem bigParticle;
	
	//____________________________________________________________________________________________________
	
	public UISprite plateSprite;
	/// <summary>
	/// Played once when plate life drops from positive to zero while the plate is visible.
	/// </summary>
	public ParticleSystem plateExplosion;
	
	public UISprite lock2Sprite;
	private bool lock2FlagValue;
	/// <summary>
	/// Quarter-turn index of the lock overlay, kept by its property in the range used by the
	/// modulo.
	/// </summary>
	private int lock2AngleTypeValue;
	
	/// <summary>
	/// Secondary sprite tweened together with the main sprite when SwapStart is given lineFlag.
	/// </summary>
	public UISprite lineSprite;
	public UISprite lineXSprite;
	public UISprite lineYSprite;
	private bool lineFlagValue;
	
	//____________________________________________________________________________________________________
	
	
	//ブロック状態
	public enum Status
	{
		Wait,	//待機
		Swap,	//ブロックが入れ替わっている最中
		Fall,	//ブロックが落下中状態
	}
	
	
	//____________________________________________________________________________________________________
	
	
	void Start()
	{
		// Tween tables and overlay visibility are set up before the first Update, so UpdateMove
		// always finds its swap tables filled.
		InitMove();
		InitRelease();
		InitPlate();
		InitLock2();
		InitLine();
	}
	
	void Update()
	{
		UpdateMove();
		UpdateParticle();
		UpdateDangerAnimation();
	}
	
	/// <summary>
	/// Lock rotation eases by a fixed fraction per physics step, so its speed follows the fixed
	/// timestep rather than frame rate.
	/// </summary>
	void FixedUpdate()
	{
		UpdateLock2();
	}
	
	public Status status
	{
		get
		{
			return statusValue;
		}
		set
		{
			// Leaving for any state other than Swap stops iTween on the sprite, which cancels a
			// running swap tween; setting Swap again does not stop it.
			if (value != Status.Swap) iTween.Stop(sprite.gameObject);
			// Entering Fall sets the 0.1 s pause before downward motion; an already pending delay
			// is kept as is.
			if(value == Status.Fall && fallWaitTimer <= 0)
				fallWaitTimer = 0.1f;
			statusValue = value;
		}
	}
	
	public Vector3 blockPos
	{
		get
		{
			return blockPosValue;
		}
		set
		{
			blockPosValue = value;
			// Both the sprite and the hide overlay follow this offset.
			sprite.transform.localPosition = blockPosValue;
			
			// The read value is replaced on the next line, so hideSprite ends at blockPos with z
			// lowered by 2, keeping the overlay at a different depth from the main sprite.
			pos = hideSprite.transform.localPosition;
			pos = blockPos;
			pos.z -= 2;
			hideSprite.transform.localPosition = pos;
		}
	}
	
	/// <summary>
	/// The component setters write through blockPos so both sprites move together.
	/// </summary>
	public float blockPosX
	{
		get
		{
			return blockPosValue.x;
		}
		set
		{
			blockPosValue.x = value;
			blockPos = blockPosValue;
		}
	}
	
	public float blockPosY
	{
		get
		{
			return blockPosValue.y;
		}
		set
		{
			blockPosValue.y = value;
			blockPos = blockPosValue;
		}
	}
	
	public float blockPosZ
	{
		get
		{
			return blockPosValue.z;
		}
		set
		{
			blockPosValue.z = value;
			blockPos = blockPosValue;
		}
	}
	
	//____________________________________________________________________________________________________
	
	
	void InitMove()
	{
		// A target of x=0, y=0 in local space tweens the sprite back to the block's own origin;
		// completion calls SwapFinish on this object.
		tweenSwapTable.Add("x", 0);
		tweenSwapTable.Add("y", 0);
		tweenSwapTable.Add("time", 0.175f);
		tweenSwapTable.Add("islocal", true);
		tweenSwapTable.Add("easetype", iTween.EaseType.easeInOutCubic);
		tweenSwapTable.Add("oncomplete", "SwapFinish");
		tweenSwapTable.Add("oncompletetarget", gameObject);
		
		// The line tween has no oncomplete, so only the main sprite's tween ends the swap.
		tweenSwapLineTable.Add("x", 0);
		tweenSwapLineTable.Add("y", 0);
		tweenSwapLineTable.Add("time", 0.175f);
		tweenSwapLineTable.Add("islocal", true);
		tweenSwapLineTable.Add("easetype", iTween.EaseType.easeInOutCubic);
		
	}
	
	void UpdateMove()
	{
	
		switch(status)
		{
		case Status.Swap://ブロックが入れあっている最中の処理
			swapTimer += Time.smoothDeltaTime;
			
			if(swapSuccess)
			{
				// On an accepted swap the tween moves the sprite, and copying its position into
				// blockPos keeps hideSprite following it.
				blockPos = sprite.transform.localPosition;
			}
			else
			{
				// Refused swap: the sine rises from 0 to 1 at 0.175 s and back to 0 at 0.35 s, so
				// the sprite moves toward the partner and returns. At swapTimer = 0.175, rStep is
				// 1 and the sprite sits at the full offset to the partner.
				float rStep = Mathf.Sin(swapTimer / 0.35f * Mathf.PI);
				blockPosX = (swapBlock.transform.localPosition.x - transform.localPosition.x) * rStep;
				blockPosY = (swapBlock.transform.localPosition.y - transform.localPosition.y) * rStep;
				
				if(swapTimer >= 0.35f)
				{
					// No tween runs in the refused case, so the timer ends the swap itself.
					SwapFinish();
				}
			}
			break;
			
			
		case Status.Fall://落下中
			
			//土
			if(type == (int)BlockManager.Type.Soil)
			{
				// Soil never falls; it returns to Wait and undoes the fall count that was added
				// when the fall was requested.
				status = Status.Wait;
				blockManager.fallTotal--;
				break;
			}
			
			fallWaitTimer -= Time.deltaTime;
			if(fallWaitTimer > 0) break;
			
			// Simple gravity integration: at 60 fps posMoveY gains -50 per frame, so after 6
			// frames the block drops at about 300 units/s.
			posMoveY += -3000f * Time.smoothDeltaTime;
			blockPosY += posMoveY * Time.smoothDeltaTime;
			blockPosX = 0;
			
			// The block in the next row (indexY + 1) limits this one: if that block's offset is
			// higher, this block is raised to match, so it never passes it while both fall.
			if(indexY < blockManager.blockTotalY - 1)
			{
				if(blockManager.blocks[indexY + 1, indexX].blockPos.y > blockPos.y)
					blockPosY = blockManager.blocks[indexY + 1, indexX].blockPos.y;
			}
			
			sprite.transform.localScale = blockManager.blockAttributeList[type].spriteScale;
			sprite.transform.localEulerAngles = Vector3.zero;
			
			sprite.transform.localPosition = blockPos;
		
			
			// Landing is reaching the cell's own origin; the fall count drops, judgeFlag asks the
			// manager to re-check the board, and clear cells get a chance to be collected.
			if(blockPos.y <= 0)
			{
				posMoveY = 0;
				blockPosY = 0;
				blockManager.fallTotal--;
				blockManager.judgeFlag = true;
				
				status = Status.Wait;
				
				MainManager.instance.PlaySound(MainManager.SoundType.FallFinish, true);
				
				//クリアマスだった場合
				if(blockManager.blockAttributeList[type].clearBlockFlag)
				{
					ClearBlockTweenStart();
				}
				
			}
			break;
			
		case Status.Wait://待機時
			waitAnimationTimer -= Time.deltaTime;
			
			// Cycle of idle animations: type 0 waits a random 1–160 s, then one of types 0–3 plays
			// for 1 s (integer Random.Range excludes 4); type 0 shows nothing.
			if(waitAnimationTimer < 0)
			{
				if(waitAnimationType == 0)
				{
					waitAnimationTimer = 1;
					waitAnimationType = Random.Range(0, 4);
				}
				else
				{
					waitAnimationTimer = Random.Range(1f, 160f);
					waitAnimationType = 0;
				}
			}
			
			switch(waitAnimationType)
			{
			case 1:
				// Type 1 wobbles ±15 degrees at one cycle per second of timer.
				sprite.transform.localEulerAngles = new Vector3(0, 0, Mathf.Sin(waitAnimationTimer * 6.28f) * 15);
				break;
			case 2:
				// Type 2 pulses the scale by ±3 around the type's base scale, x and y out of
				// phase.
				sprite.transform.localScale = new Vector3(blockManager.blockAttributeList[type].spriteScale.x + Mathf.Sin((waitAnimationTimer + 1.0f) * 6.28f * 2.0f) * 3, blockManager.blockAttributeList[type].spriteScale.y + Mathf.Cos(waitAnimationTimer * 6.28f * 2.0f) * 3, blockManager.blockAttributeList[type].spriteScale.z);
				break;
			case 3:
				// Type 3 squashes x while stretching y by up to 15, with a fast small jitter on x.
				sprite.transform.localScale = new Vector3(blockManager.blockAttributeList[type].spriteScale.x + Mathf.Sin(waitAnimationTimer * 3.14f) * -15f + Mathf.Sin(waitAnimationTimer * 300.0f) * 1, blockManager.blockAttributeList[type].spriteScale.y + Mathf.Sin(waitAnimationTimer * 3.14f) * 15, blockManager.blockAttributeList[type].spriteScale.z);
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Default swap: cubic easing, no line sprite, starting from the partner's position.
	/// </summary>
	public void SwapStart(Block swapBlock, bool swapSuccess)
	{
		SwapStart(swapBlock, swapSuccess, iTween.EaseType.easeInOutCubic, false, false, Vector3.zero);
	}
	/// <summary>
	/// The sprite is placed at the partner's offset (or lastPos when lastFlag is set) and tweened
	/// back to zero, so it appears to travel from there into this block's cell.
	/// </summary>
	public void SwapStart(Block swapBlock, bool swapSuccess, iTween.EaseType easeType, bool lineFlag, bool lastFlag, Vector3 lastPos)
	{
		this.swapSuccess = swapSuccess;
		this.swapBlock = swapBlock;
		
		if(lastFlag) sprite.transform.localPosition = lastPos - transform.localPosition;
		else sprite.transform.localPosition = swapBlock.transform.localPosition - transform.localPosition;
		// Every call counts one swap in progress; SwapFinish removes one.
		blockManager.swapTotal++;
		
		if(swapSuccess)
		{
			//入れ替わり処理
			tweenSwapTable.Remove("easetype");
			tweenSwapTable.Add("easetype", easeType);
			// Restarting a swap while one is still running would otherwise count this block twice,
			// because only one SwapFinish will follow.
			if(status == Status.Swap)
				blockManager.swapTotal--;
			iTween.MoveTo(sprite.gameObject, tweenSwapTable);
			
			if(lineFlag)
			{
				if(lastFlag) lineSprite.transform.localPosition = lastPos - transform.localPosition;
				else lineSprite.transform.localPosition = swapBlock.transform.localPosition - transform.localPosition;
				tweenSwapLineTable.Remove("easetype");
				tweenSwapLineTable.Add("easetype", easeType);
				iTween.MoveTo(lineSprite.gameObject, tweenSwapLineTable);
			}
		}
		else
		{
			// A refused swap starts from the cell origin, and UpdateMove then drives the bounce.
			blockPosX = 0;
			blockPosY = 0;
		}
		
		status = Status.Swap;
	}
	
	/// <summary>
	/// Reached from the tween's oncomplete or from the refused-swap timer. It resets transforms and
	/// draw depths from blockManager.blockBase, then tests each combination list against the
	/// partner. Several lists can match in one call, and each match converts or releases blocks
	/// across the grid.
	/// </summary>
	public void SwapFinish()
	{
		status = Status.Wait;
		
		swapTimer = 0;
		blockPos = Vector3.zero;
		blockManager.judgeFlag = true;
		blockManager.swapTotal--;
		
		sprite.transform.localScale = blockManager.blockAttributeList[type].spriteScale;
		sprite.transform.localEulerAngles = Vector3.zero;
		sprite.transform.localPosition = blockPos;
		sprite.depth = blockManager.blockBase.sprite.depth;
		hideSprite.depth = blockManager.blockBase.hideSprite.depth;
		
		lineSprite.transform.localScale = blockManager.blockAttributeList[type].spriteScale;
		lineSprite.transform.localEulerAngles = Vector3.zero;
		lineSprite.transform.localPosition = blockPos;
		lineSprite.depth = blockManager.blockBase.lineSprite.depth;
		
		//12:3*3マーチ
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeSameColorLineReleaseList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.blockAttributeList[type].swapReleaseTypeSameColorLineReleaseList[i] == swapBlock.type)
			{
				MainManager.instance.PlaySound(MainManager.SoundType.SpecialMixLine, true);
				
				// In these special pairs this block becomes type 16 and the partner or the
				// same-coloured plain blocks become types 5, 8 or 9 by the attribute table.
				blockManager.SlowStart(0.4f, 1);
				
				
				TypeChangeTweenStart(16, false);
				
				switch(swapBlock.type)
				{
				case 6://6:爆弾
					swapBlock.TypeChangeTweenStart(8, false);
					break;
				case 7://7:ライン
					swapBlock.TypeChangeTweenStart(9, false);
					break;
				}
				
				// Every Normal block of the partner's colour turns into one of two types at 50%
				// each (Random.Range(0, 2) gives 0 or 1).
				for(int j = 0; j < blockManager.blockTotalY; j++)
				{
					for(int k = 0; k < blockManager.blockTotalX; k++)
					{
						if(blockManager.blocks[j, k].type == (int)BlockManager.Type.Normal && blockManager.blocks[j, k].blockColor == swapBlock.blockColor)
						{
							if(Random.Range(0, 2) == 0)
							{
								blockManager.blocks[j, k].TypeChangeTweenStart(8, false);
							}
							else
							{
								blockManager.blocks[j, k].TypeChangeTweenStart(9, false);
							}
							blockManager.SetChangeFlagTrue();
						}
					}
				}
			}
		}
		
		//13:マジックボム
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeDoubleSameColorReleaseList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.blockAttributeList[type].swapReleaseTypeDoubleSameColorReleaseList[i] == swapBlock.type)
			{
				MainManager.instance.PlaySound(MainManager.SoundType.SpecialMixBomb, true);
				blockManager.SlowStart(0.4f, 1);
				TypeChangeTweenStart(16, false);
				
				switch(swapBlock.type)
				{
				case (int)BlockManager.Type.Bomb://4:ボム
					swapBlock.TypeChangeTweenStart((int)BlockManager.Type.MixBomb, false);
					break;
				}
				
				// Every block whose type has sameCheckFlag and the partner's colour becomes
				// MixBomb, whatever its special type.
				for(int j = 0; j < blockManager.blockTotalY; j++)
				{
					for(int k = 0; k < blockManager.blockTotalX; k++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[j, k].type].sameCheckFlag
						 && blockManager.blocks[j, k].blockColor == swapBlock.blockColor)
						{
							blockManager.blocks[j, k].TypeChangeTweenStart((int)BlockManager.Type.MixBomb, false);
							blockManager.SetChangeFlagTrue();
						}
					}
				}
			}
		}
		
		//4:方形壊し
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeCrossReleaseList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.blockAttributeList[type].swapReleaseTypeCrossReleaseList[i] == swapBlock.type)
			{
				// Only the block recorded as the previous caught or swapped block gets the
				// cross-release type, so one of the pair converts.
				if(blockManager.catchBlockPrev == this || blockManager.swapBlockPrev == this)
				{
					TypeChangeTweenStart(11, false);//11:方形壊し付き
					
					blockManager.SetChangeFlagTrue();
				}
			}
		}
		
		//5:九方向壊し
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeNineCrossReleaseList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.blockAttributeList[type].swapReleaseTypeNineCrossReleaseList[i] == swapBlock.type)
			{
				// 3×3 area around swapBlockPrev, clipped at the edges; at corner (0,0) only 4
				// cells are checked.
				for(int j = 0; j < 3; j++)
				{
					int checkY = blockManager.swapBlockPrev.indexY - 1 + j;
					if(checkY < 0 || checkY >= blockManager.blockTotalY) continue;
					
					for(int k = 0; k < 3; k++)
					{
						int checkX = blockManager.swapBlockPrev.indexX - 1 + k;
						if(checkX < 0 || checkX >= blockManager.blockTotalX) continue;
						
						if(blockManager.blocks[checkY, checkX].type == (int)BlockManager.Type.Normal
						|| blockManager.blocks[checkY, checkX].type == (int)BlockManager.Type.Bomb)
						{
							blockManager.blocks[checkY, checkX].TypeChangeTweenStart(11, false);//11:方形壊し付き
							blockManager.SetChangeFlagTrue();
						}
					}
				}
				swapBlock.hideSprite.spriteName = blockManager.onSpriteNameCrossRelease;
			}
		}
		
		//6:爆弾
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeNineBombList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.swapBlockPrev != this && blockManager.swapBlockPrev != null
			&& blockManager.blockAttributeList[type].swapReleaseTypeNineBombList[i] == blockManager.swapBlockPrev.type)
			{
				NineBomb(this);
			}
			if(blockManager.catchBlockPrev != this && blockManager.catchBlockPrev != null
			&& blockManager.blockAttributeList[type].swapReleaseTypeNineBombList[i] == blockManager.catchBlockPrev.type)
			{
				NineBomb(this);
			}
		}
		//12:レインボー
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeAllReleaseList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.blockAttributeList[type].swapReleaseTypeAllReleaseList[i] == swapBlock.type)
			{
				// Every block in the grid starts its release without cascading; Normal blocks also
				// get the rainbow effect.
				blockManager.SlowStart(0.2f, 0.8f);
				for(int j = 0; j < blockManager.blockTotalY; j++)
				{
					for(int k = 0; k < blockManager.blockTotalX; k++)
					{
						blockManager.blocks[j, k].ReleaseTweenStart(false);
						if(blockManager.blocks[j, k].type == (int)BlockManager.Type.Normal)
						{
							blockManager.rainbowBlockEffect.Create(blockManager.blocks[j, k]);
							blockManager.SetChangeFlagTrue();
						}
					}
				}
			}
		}
		
		//3:縦横消し
		for(int i = 0; i < blockManager.blockAttributeList[type].swapReleaseTypeSameColorList.Count; i++)
		{
			//指定のブロックだったら
			if(blockManager.blockAttributeList[type].swapReleaseTypeSameColorList[i] == swapBlock.type)
			{
				ReleaseTweenStart();
			}
		}
		//特定スワップ条件フラグだったら
		if(blockManager.blockAttributeList[type].swapReleaseFlag)
		{
			ReleaseTweenStart();//特定スワップで消えるブロックを入れ替えて消した場合もTween開始
		}
		
		
		//クリアマスだった場合
		if(blockManager.blockAttributeList[type].clearBlockFlag)
		{
			ClearBlockTweenStart();
		}
		
		//消失マスだった場合
		if(blockManager.blockAttributeList[type].emptyFlag)
		{
			// An empty cell is replaced by the manager as soon as something is swapped into it.
			blockManager.BlockReleaseAndCreate(indexX, indexY);
		}
	}
	
	/// <summary>
	/// Turns Normal blocks in the 3×3 area around block into MixBomb, skipping any already marked
	/// by nineBombFlag, then converts block itself.
	/// </summary>
	void NineBomb(Block block)
	{
		for(int i = 0; i < 3; i++)
		{
			int checkY = block.indexY - 1 + i;
			if(checkY < 0 || checkY >= blockManager.blockTotalY) continue;
			for(int j = 0; j < 3; j++)
			{
				int checkX = block.indexX - 1 + j;
				if(checkX < 0 || checkX >= blockManager.blockTotalX) continue;
				if(blockManager.blocks[checkY, checkX].type == (int)BlockManager.Type.Normal
				 && !blockManager.blocks[checkY, checkX].nineBombFlag)
				{
					blockManager.blocks[checkY, checkX].TypeChangeTweenStart((int)BlockManager.Type.MixBomb, false);
					blockManager.blocks[checkY, checkX].nineBombFlag = true;
				}
			}
		}
		
		MainManager.instance.PlaySound(MainManager.SoundType.SpecialMixBomb, true);
			
		block.TypeChangeTweenStart((int)BlockManager.Type.MixBomb, false);
		blockManager.SetChangeFlagTrue();
	}
	
	//____________________________________________________________________________________________________
	
	
	void InitRelease()
	{
		tweenScaletable.Add("x", 0.5f);
		tweenScaletable.Add("y", 0.5f);
		tweenScaletable.Add("islocal", true);
		tweenScaletable.Add("easetype", iTween.EaseType.easeInOutCubic);
		tweenScaletable.Add("oncomplete", "ReleaseTweenEnd");
		tweenScaletable.Add("oncompletetarget", gameObject);
		
		// Integer Random.Range gives a whole-degree angle from -180 to 179, drawn once per block
		// at Start.
		tweenRotatetable.Add("z", Random.Range(-180, 180));
		tweenRotatetable.Add("easetype", iTween.EaseType.easeInOutCubic);
		tweenRotatetable.Add("islocal", true);
	}
	
	Hashtable tweenScaletable = new Hashtable();
	Hashtable tweenRotatetable = new Hashtable();
	
	public void ReleaseTweenStart()
	{
		ReleaseTweenStart(true);
	}
	
	/// <summary>
	/// Returns without effect if the block is already released, cannot be released, or is not in
	/// Wait. Otherwise it takes one life; a block that survives is not cleared. A cleared block is
	/// counted, scored and has its effect created. With specialReleaseFlag it then runs its type's
	/// area effect.
	/// </summary>
	public void ReleaseTweenStart(bool specialReleaseFlag)
	{
		//開始していたら戻る
		if(releaseFlag || !blockManager.blockAttributeList[type].releasePossible
		|| status != Status.Wait) return;
		
		
		// A survivor with life left (for example 3 → 2) shows damage and re-enters Fall, so the
		// landing path in UpdateMove runs again and raises judgeFlag.
		AddLife(-1);
		if(lifePoint > 0)
		{
			blockManager.damageEffect.Create(this);
			status = Status.Fall;
			blockManager.fallTotal++;
			return;
		}
		else
		{
			// Unlock checks: at 40 cleared jewels with at least 5 star entries saved, magic1
			// becomes 1; at 60 with at least 25, magic3 becomes 1; each is set only while still 0.
			blockManager.jewelCount++;
			if(blockManager.jewelCount >= 40)
				if(blockManager.magic1 == 0)
					if(SaveData.instance.data.stageStars.Count >= 5)
						blockManager.magic1 = 1;
			if(blockManager.jewelCount >= 60)
				if(blockManager.magic3 == 0)
					if(SaveData.instance.data.stageStars.Count >= 25)
						blockManager.magic3 = 1;
		}
		
		// Set before SpecialRelease so that cascades which reach this block again, such as its own
		// row, stop at the guard instead of recursing.
		releaseFlag = true;
		blockManager.releaseFlag = true;
		blockManager.releaseTotal++;
		
		blockManager.AddReleaseScore(this);
		
		ReleaseEffect.Create(this);
		
		for(int i = 0; i < blockManager.blockAttributeList[type].releaseTweenStartMethodList.Count; i++)
		{
			blockManager.blockAttributeList[type].releaseTweenStartMethodList[i].Send();
		}
		
		blockManager.releaseFinish++;
		
		//解除されるだけのアイテムだったら
		if(blockManager.blockAttributeList[type].releaseChangeType.Count == 0)
		{
			AddPlateLife(-1);
		}
		
		//スローの時間があるなら開始
		if(blockManager.blockAttributeList[type].slowTime > 0.1f)
		{
			blockManager.SlowStart(blockManager.blockAttributeList[type].slowScale, blockManager.blockAttributeList[type].slowTime, true);
		}
		
		// When the type lists hinder targets, every matching block in the grid converts to Hinder,
		// and a short slow-down plays if any did.
		if(blockManager.blockAttributeList[type].specialBlockToHinderList.Count > 0)
		{
			bool hinderFlag = false;
			for(int j = 0; j < blockManager.blockTotalY; j++)
			{
				for(int k = 0; k < blockManager.blockTotalX; k++)
				{
					for(int l = 0; l < blockManager.blockAttributeList[type].specialBlockToHinderList.Count; l++)
					{
						if(blockManager.blocks[j, k].type == blockManager.blockAttributeList[type].specialBlockToHinderList[l])
						{
							// Cleared before conversion; particleFlag only stores this value and
							// nothing shown reads it back.
							blockManager.blocks[j, k].particleFlag = false;
							blockManager.blocks[j, k].TypeChangeTweenStart((int)BlockManager.Type.Hinder, false);
							hinderFlag = true;
						}
					}
				}
			}
			if(hinderFlag)
				blockManager.SlowStart(0.2f, 0.4f);
		}

		//アニメーション開始
		if(specialReleaseFlag)
		{
			SpecialRelease();
		}
	}


	void ReleaseTweenEnd()
	{
	}
	
	/// <summary>
	/// Applies the released type's area effects; each target goes through its own
	/// ReleaseTweenStart, so targets with their own flags cascade further.
	/// </summary>
	void SpecialRelease()
	{
		//同ラインのブロックを解除
		if(blockManager.blockAttributeList[type].lineXReleaseFlag)
		{
			// The loop covers the whole row, including this block, which the guard stops.
			for(int i = 0; i < blockManager.blockTotalX; i ++)
			{
				blockManager.blocks[indexY, i].ReleaseTweenStart();//同列のブロックを解除
			}
			blockManager.lineXReleaseEffect.Create(this);//列が解除されるエフェクト
		}
		if(blockManager.blockAttributeList[type].lineYReleaseFlag)
		{
			for(int i = 0; i < blockManager.blockTotalY; i ++)
			{
				blockManager.blocks[i, indexX].ReleaseTweenStart();//同行のブロックを解除
			}
			blockManager.lineYReleaseEffect.Create(this);//行が解除されるエフェクト
		}
		
		if(blockManager.blockAttributeList[type].sameColorReleaseFlag)
		{
			//指定の色のブロックを解除
			for(int i = 0; i < blockManager.blockTotalY; i++)
			{
				for(int j = 0; j < blockManager.blockTotalX; j++)
				{
					if(blockManager.blocks[i, j].blockColor == blockColor
					&& blockManager.blockAttributeList[blockManager.blocks[i, j].type].sameCheckFlag)
					{
						blockManager.blocks[i, j].ReleaseTweenStart();
					}
				}
			}
		}
		
		//スワップ時の色を解除
		if(blockManager.blockAttributeList[type].swapReleaseTypeSameColorList.Count > 0)
		{
			// Without a swap partner, the block's own colour is used.
			if(swapBlock == null) swapBlock = this;
			
			//指定の色のブロックを解除
			for(int i = 0; i < blockManager.blockTotalY; i++)
			{
				for(int j = 0; j < blockManager.blockTotalX; j++)
				{
					if(blockManager.blocks[i, j].blockColor == swapBlock.blockColor
						&& blockManager.blockAttributeList[blockManager.blocks[i, j].type].sameCheckFlag)
					{
						blockManager.blocks[i, j].ReleaseTweenStart();
						if(blockManager.blocks[i, j].type == (int)BlockManager.Type.Normal)
						{
							blockManager.rainbowBlockEffect.Create(blockManager.blocks[i, j]);
						}
					}
				}
			}
			blockManager.rainbowBlockEffect.Create(this);
		}
		
		//周囲9マスを解除
		if(blockManager.blockAttributeList[type].nineReleaseFlag)
		{
			for(int i = indexY - 1; i <= indexY + 1; i ++)
			{
				if(i < 0 || i >= blockManager.blockTotalY) continue;
				
				for(int j = indexX - 1; j <= indexX + 1; j ++)
				{
					if(j < 0 || j >= blockManager.blockTotalX) continue;
					
					// Set on every cell in range, even ones whose release is then refused by the
					// guard.
					blockManager.blocks[i, j].bombReleaseFlag = true;
					blockManager.blocks[i, j].ReleaseTweenStart();
				}
			}
			blockManager.nineReleaseEffect.Create(this);
		}
		
		//ランダムにブロックを解除
		if(blockManager.blockAttributeList[type].randomReleaseFlag)
		{
			//解除可能ブロックをリスト化
			List<Block> blockList = new List<Block>();
			// Candidates are blocks of seven listed type numbers; a pick whose release is refused
			// still uses up one of the RandomReleaseNum picks.
			for(int i = 0; i < blockManager.blockTotalY; i ++)
			{
				for(int j = 0; j < blockManager.blockTotalX; j ++)
				{
					if(blockManager.blocks[i, j].type == 0
					|| blockManager.blocks[i, j].type == 17
					|| blockManager.blocks[i, j].type == 6
					|| blockManager.blocks[i, j].type == 7
					|| blockManager.blocks[i, j].type == 10
					|| blockManager.blocks[i, j].type == 4
					|| blockManager.blocks[i, j].type == 2)
					{
						blockList.Add(blockManager.blocks[i, j]);
					}
				}
			}
			
			//ランダムにブロックを解除
			Block block;
			for(int retryCount = 0; retryCount < RandomReleaseNum; retryCount ++)
			{
				if(blockList.Count <= 0) break;
				block = blockList[Random.Range(0, blockList.Count)];
				block.ReleaseTweenStart();
				blockList.Remove(block);
				blockManager.timeBombBlockEffect.Create(block, block);
			}
			blockManager.timeBombBlockEffect.Create(this, this);
		}
	}
	
	/// <summary>
	/// Collects a clear block only in Wait and only if every cell in the same column at row indices
	/// above indexY has a type with throughFlag. A block in the last row always passes.
	/// </summary>
	public void ClearBlockTweenStart()
	{
		if(status != Status.Wait) return;
		
		//一番上だったら
		for(int i = indexY + 1; i < blockManager.blockTotalY; i++)
		{
			if((blockManager.blockAttributeList[blockManager.blocks[i, indexX].type].throughFlag))
			{
				continue;
			}
			return;
		}
		
		blockManager.rainbowBlockEffect.Create(this);
		// The temporary fall count brackets BlockReleaseAndCreate, so the manager sees a fall in
		// progress while the cell is replaced.
		blockManager.fallTotal++;
		// Colours 0–2 have their own totals; any other colour only lowers clearBlockExist.
		switch(blockColor)
		{
		case 0:
			blockManager.clearBlockATotal--;
			blockManager.clearBlockAExist--;
			break;
		case 1:
			blockManager.clearBlockBTotal--;
			blockManager.clearBlockBExist--;
			break;
		case 2:
			blockManager.clearBlockCTotal--;
			blockManager.clearBlockCExist--;
			break;
		}
		blockManager.clearBlockExist--;
		blockManager.BlockReleaseAndCreate(indexX, indexY);
		blockManager.fallTotal--;
				
		MainManager.instance.PlaySound(MainManager.SoundType.GetExp);
	}
	
	public void ClearBlockTweenEnd()
	{
		
	}
	
	//入れ替わりアニメーション中にチェンジブロックが反応しないよう保存
	public int changeTypeTemp {get; set;}
	
	//色変化処理
	public void ChangeBlockColor(int color)
	{
		blockColor = color;

		if(blockManager.blockAttributeList[type].spriteNames.Count == 0)
		{
			// White times 0 also zeroes alpha, so the sprite is invisible.
			sprite.color = Color.white * 0;
		}
		else if(blockManager.blockAttributeList[type].spriteNames.Count > color)
		{
			sprite.spriteName = blockManager.blockAttributeList[type].spriteNames[color];
			sprite.color = Color.white * 1;
		}
		else
		{
			sprite.spriteName = blockManager.blockAttributeList[type].spriteNames[0];
			sprite.color = Color.white * 1;
		}
		
		sprite.transform.localScale = blockManager.blockAttributeList[type].spriteScale;
	}
	 
	
	//タイプ変化処理
	public void SetType(int type)
	{
		SetType(type, true, true);
	}
	/// <summary>
	/// spriteChangeFlag refreshes the visuals; initLifeFlag resets life and bomb count to the
	/// type's defaults, and when false the current values are kept.
	/// </summary>
	public void SetType(int type, bool spriteChangeFlag, bool initLifeFlag)
	{
		this.type = type;

		//色の数を超えていたら
		if(blockManager.blockAttributeList[type].spriteNames.Count <= blockColor)
		{
			blockColor = 0;
		}
		
		if(blockManager.blockAttributeList[type].onlyColor != -1)
		{
			blockColor = blockManager.blockAttributeList[type].onlyColor;
		}
		
		if(initLifeFlag)
			timeBombCount = blockManager.blockAttributeList[type].timeBombCount;
		
		//スプライト修正
		if(spriteChangeFlag)
		{
			ChangeBlockColor(blockColor);
				
			if(blockManager.blockAttributeList[type].bonusParticleMaterialList.Count > 0)
			{
				if(blockManager.blockAttributeList[type].bonusParticleMaterialList.Count > blockColor)
					bonusParticle.renderer.material = blockManager.blockAttributeList[type].bonusParticleMaterialList[blockColor];
				bonusParticle.Play();
			}
			else
			{
				bonusParticle.Stop();
			}
			
			if(!string.IsNullOrEmpty(blockManager.blockAttributeList[type].onSpriteName))
			{
				if(!hideSprite.gameObject.activeSelf)
				     hideSprite.gameObject.SetActive(true);
				
				if(hideSprite.spriteName != blockManager.blockAttributeList[type].onSpriteName)
				     hideSprite.spriteName = blockManager.blockAttributeList[type].onSpriteName;
				
				if(blockManager.blockAttributeList[type].timeBombCount > 0 && timeBombCount > 0)
				{
					// A live time-bomb count replaces the overlay with the manager's numbered
					// sprite.
					hideSprite.spriteName = blockManager.GetTimeBombSprite(timeBombCount);
				}
				
				hideSprite.transform.localScale = blockManager.blockAttributeList[type].onSpriteScale;
			}
			else
			{
				if(hideSprite.gameObject.activeSelf)
				     hideSprite.gameObject.SetActive(false);
			}
			
			if(background.activeSelf != blockManager.blockAttributeList[type].backgroundUse)
			{
				background.SetActive (blockManager.blockAttributeList[type].backgroundUse);
			}
		}
		
		if(initLifeFlag)
			lifePoint = blockManager.blockAttributeList[type].lifePoint;
		
		// Always called so the life bar or boss gauge matches the new type.
		SetLife(lifePoint);
	}
	
	
	
	/// <summary>
	/// Every type with a nonzero probability rolls on its own, for example 1 in 10 when N = 10. A
	/// later type in the list overrides an earlier hit, and Normal stays if none hit.
	/// </summary>
	public void TypeRandom()
	{
		SetType((int)BlockManager.Type.Normal);
		
		for(int i = 0; i < blockManager.blockAttributeList.Count; i++)
		{
			if(blockManager.blockAttributeList[i].autoCreateProbability != 0)
			{
				if(Random.Range(0, blockManager.blockAttributeList[i].autoCreateProbability) == 0)
				{
					SetType(i);
				}
			}
		}
	}
	
	public void TypeChangeTweenStart(int changeType)
	{
		TypeChangeTweenStart(changeType, true);
	}
	/// <summary>
	/// Converts the block rather than clearing it. A refused request (already released, not
	/// releasable, enemy, or not in Wait) is stored in changeTypeTemp. An accepted one stores
	/// changeType and marks the block released, scores it and creates the change effect. It then
	/// optionally runs the current type's area effect.
	/// </summary>
	public void TypeChangeTweenStart(int changeType, bool specialReleaseFlag)
	{
		//開始していたら戻る
		if(releaseFlag || !blockManager.blockAttributeList[type].releasePossible
		|| blockManager.blockAttributeList[type].enemyFlag
		|| status != Status.Wait)
		{
			changeTypeTemp = changeType;
			return;
		}
		
		// The sound depends on the target type: rainbow types, six listed special types, or two
		// listed mixed types; other targets play none.
		if(changeType == (int)BlockManager.Type.SameColorRelease || changeType == (int)BlockManager.Type.RainbowY)
		{
			//虹ブロック生成
			MainManager.instance.PlaySound(MainManager.SoundType.RainbowBlockCreate, true);
		}
		else if(changeType == 4 || changeType == 5 || changeType == 6 || changeType == 8 || changeType == 7 || changeType == 9)
		{
			//スペシャルブロック生成
			MainManager.instance.PlaySound(MainManager.SoundType.SpecialBlockCreate, true);
		}
		else if(changeType == 10 || changeType == 11)
		{
			//スペシャルブロック生成
			MainManager.instance.PlaySound(MainManager.SoundType.SpecialMixLine, true);
		}
		
		changeTypeTemp = 0;
		
		this.changeType = changeType;
		
		releaseFlag = true;
		blockManager.releaseFlag = true;
		blockManager.releaseTotal++;
		
		blockManager.AddReleaseScore(this);
		
		// Stops tweens on the block's own object, not on its sprite child.
		iTween.Stop(gameObject);
		
		TypeChangeEffect.Create(this);

		blockManager.releaseFinish++;
		
		//解除されるだけのアイテムだったら
		if(blockManager.blockAttributeList[type].releaseChangeType.Count == 0)
		{
			AddPlateLife(-1);
		}

		//アニメーション開始
		if(specialReleaseFlag)
		{
			SpecialRelease();
		}
	}
	
	void TypeChangeTweenEnd()
	{
	}
	
	/// <summary>
	/// Shrinks the sprite over 2 s and spins it over 1.8 s; ResetTweenEnd runs when the scale tween
	/// completes.
	/// </summary>
	public void ResetTweenStart()
	{
		float time = 2;
		iTween.ScaleTo(sprite.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", time, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "ResetTweenEnd", "oncompletetarget", gameObject));
		iTween.RotateTo(sprite.gameObject, iTween.Hash("z", Random.Range(-180, 180), "time", time - 0.2f, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
	}
	
	void ResetTweenEnd()
	{
		blockManager.resetBlockCount--;
		releaseFlag = false;
		sprite.transform.localScale = blockManager.blockAttributeList[type].spriteScale;
		
		sprite.transform.localEulerAngles = blockManager.blockBase.sprite.transform.localEulerAngles;

		particle.Play();
		
		// Only the block that brings resetBlockCount to zero rebuilds the board and starts
		// falling.
		if(blockManager.resetBlockCount == 0)
		{
			blockManager.CreateBlocks();
			
			status = Status.Fall;
			blockManager.fallTotal++;
		}
	}
	
	//____________________________________________________________________________________________________
	
	
	public void AddLife(int point)
	{
		SetLife(lifePoint + point);
	}
	/// <summary>
	/// Shows the life bar only for types whose maximum life is above 1 and that are not bosses.
	/// Boss types create their gauge on first use and fill it with current/maximum, for example 3
	/// of 5 gives 0.6. The try/catch logs the cell and type name when the gauge update fails.
	/// </summary>
	public void SetLife(int point)
	{
		//ライフ0以上だったら
		bool flag = (blockManager.blockAttributeList[type].lifePoint > 1 && !blockManager.blockAttributeList[type].bossFlag);
		if(life.activeSelf != flag) life.SetActive (flag);
		
		lifePoint = point;
		
		if(blockManager.blockAttributeList[type].bossFlag)
		{
			if(blockManager.blockAttributeList[type].bossGauge == null)
			{
				blockManager.CreateBossGauge(sprite.spriteName, this);
			}
			BossGauge bossGauge = blockManager.blockAttributeList[type].bossGauge;
			
				try
				{
				bossGauge.gauge.fillAmount = (float)lifePoint / (float)blockManager.blockAttributeList[type].lifePoint;
				}
				catch{Debug.Log(""+indexX+","+indexY+","+(BlockManager.Type)type);}
			//ブロックが倒されたら
			if(lifePoint <= 0)
			{
				//ブロックゲージを削除する
				GameObject gauge = bossGauge.gameObject;
				// A defeated boss's gauge shrinks and leaves the list; the remaining gauges slide
				// to x = i × 90, so the second one moves to 90.
				iTween.ScaleTo(gauge, iTween.Hash("islocal", true, "scale", Vector3.one * 0.01f, "time", 2f));
				
				blockManager.bossGauges.Remove(bossGauge);
				for(int i = 0; i < blockManager.bossGauges.Count; i ++)
				{
					GameObject gameObj = blockManager.bossGauges[i].gameObject;
					iTween.MoveTo(gameObj, iTween.Hash("islocal", true, "position", Vector3.right * i * 90.0f, "time", 2f));
				}
			}
		}
		else
		{
			// Bar width is current/maximum life, for example 1 of 3 gives about 0.33.
			lifeValue.transform.localScale = new Vector3((float)lifePoint / (float)blockManager.blockAttributeList[type].lifePoint, 1, 1);


		}
	}

	//____________________________________________________________________________________________________
	
	bool particleFlagValue = true;
	public bool particleFlag
	{
		get
		{
			return particleFlagValue;
		}
		set
		{
			particleFlagValue = value;
		}
	}
	
	public void UpdateParticle()
	{
		//停止しているなら色を更新
		if(particle.isStopped)
		{
			// The material follows blockColor only while the particle is stopped, so a running
			// burst keeps the colour it started with.
			particle.renderer.material = blockManager.particleMaterials[blockColor];
		}
	}
	
	//____________________________________________________________________________________________________
	
	public int plateLife {get; private set;}

	void InitPlate()
	{
		if(plateLife <= 0)
			if(plateSprite != null)
				if(plateSprite.gameObject.activeSelf)
					plateSprite.gameObject.SetActive(false);
	}
	/// <summary>
	/// Adds point and handles the change of visibility. A plate going from positive to zero or
	/// below lowers plateTotal and explodes if it was visible. A plate going from zero to positive
	/// is shown. Values below zero are clamped to 0.
	/// </summary>
	public void AddPlateLife(int point)
	{
		if(plateSprite == null) return;
		
		if(plateLife > 0)
		{
			plateLife += point;
			if(plateLife <= 0)
			{
				blockManager.plateTotal--;
				if(plateSprite.gameObject.activeSelf)
				{
					plateSprite.gameObject.SetActive(false);
					plateExplosion.renderer.material = blockManager.plateExplosionMaterial;
					plateExplosion.Play();
				}
			}
		}
		else
		{
			plateLife += point;
			if(plateLife > 0)
			     if(!plateSprite.gameObject.activeSelf)
				     plateSprite.gameObject.SetActive(true);
		}
		
		if(plateLife < 0)
			plateLife = 0;

		UpdatePlateSprite();
	}
	/// <summary>
	/// Same visibility rules as AddPlateLife, but without counting plateTotal or playing the
	/// explosion.
	/// </summary>
	public void SetPlateLife(int point)
	{
		if(plateSprite == null) return;
		
		if(plateLife > 0)
		{
			plateLife = point;
			if(plateLife <= 0)
				if(plateSprite.gameObject.activeSelf)
					plateSprite.gameObject.SetActive(false);
		}
		else
		{
			plateLife = point;
			if(plateLife > 0)
				if(!plateSprite.gameObject.activeSelf)
					plateSprite.gameObject.SetActive(true);
		}
		
		if(plateLife < 0)
			plateLife = 0;
		
		UpdatePlateSprite();
	}
	
	void UpdatePlateSprite()
	{
		switch(plateLife)
		{
		case 0:
			plateSprite.color = new Color(1, 1, 1, 0);
			break;
		default:
			// Plate life n uses name n-1, so life 2 shows plateSpriteNames[1]; life 0 keeps the
			// name and sets alpha to 0.
			plateSprite.spriteName = blockManager.plateSpriteNames[plateLife-1];
			plateSprite.color = new Color(1, 1, 1, 1);
			break;
		}
	}
	
	//____________________________________________________________________________________________________

	public bool lock2Flag
	{
		get
		{
			return lock2FlagValue;
		}
		set
		{
			lock2FlagValue = value;
			lock2Sprite.gameObject.SetActive(value);
		}
	}
	public int lock2AngleType
	{
		get
		{
			return lock2AngleTypeValue;
		}
		set
		{
			lock2AngleTypeValue = value;
			// C# % keeps the sign, so 5 becomes 1 while -1 stays -1.
			lock2AngleTypeValue %= 4;
		}
	}
	/// <summary>
	/// Even angle types mean the X orientation; setting a different value advances one quarter
	/// turn.
	/// </summary>
	public bool lock2IsXFlag
	{
		get
		{
			return lock2AngleType % 2 == 0;
		}
		set
		{
			if(lock2IsXFlag == value)
				return;
			lock2AngleType++;
		}
	}
	
	void InitLock2()
	{
		lock2Sprite.gameObject.SetActive(lock2FlagValue);
	}
	
	/// <summary>
	/// Eases the lock's z angle 20% of the way to angleType × 90 each fixed step. When the gap
	/// exceeds 180 the current angle is shifted by -360 first: with target 0 and angle 350 it
	/// becomes -10, then -8.
	/// </summary>
	public void UpdateLock2()
	{
		if(lock2Flag)
		{
			Vector3 angle = lock2Sprite.transform.localEulerAngles;
			if(Mathf.Abs(lock2AngleTypeValue * 90 - angle.z) > 180)
			{
				angle.z -= 360;
			}
			angle.z += (lock2AngleTypeValue * 90 - angle.z) * 0.2f;
			lock2Sprite.transform.localEulerAngles = angle;
		}
	}
	
	/// <summary>
	/// A lock in X orientation allows a swap only with a block in the same column; otherwise only
	/// with one in the same row. An unlocked block allows any swap.
	/// </summary>
	public bool Lock2SwapSuccessCheck(Block swapBlock)
	{
		if(!lock2Flag) return true;
		
		if(lock2IsXFlag)
		{
			return indexX - swapBlock.indexX == 0;
		}
		else
		{
			return indexY - swapBlock.indexY == 0;
		}
	}
	
	public static bool Lock2SwapSuccessCheck(Block blockA, Block blockB)
	{
		// Both blocks' locks must allow the swap.
		return blockA.Lock2SwapSuccessCheck(blockB) && blockB.Lock2SwapSuccessCheck(blockA);
	}
	
	//____________________________________________________________________________________________________
	
	public bool lineFlag
	{
		get
		{
			return lineFlagValue;
		}
		set
		{
			lineFlagValue = value;
			// Types the manager reports as not moving lines never show the line sprite, though the
			// flag is still stored.
			if(!blockManager.CheckNotLineMoveType(this))
				lineSprite.gameObject.SetActive(value);
		}
	}
	
	void InitLine()
	{
		if(!blockManager.CheckNotLineMoveType(this))
			lineSprite.gameObject.SetActive(lineFlagValue);
	}
	
	/// <summary>
	/// dangerFlag2 latches when the warning shows for any type but 19. After dangerFlag drops, the
	/// colour animation is disabled and alpha is set to 0 on every frame while the two flags
	/// differ.
	/// </summary>
	void UpdateDangerAnimation()
	{
		if(dangerFlag && type != 19)
		{
			dangerFlag2 = dangerFlag;
			dangerMoveColor.enabled = true;
		}
		if(dangerFlag2 != dangerFlag)
		{
			dangerMoveColor.enabled = false;
			danger.alpha = 0f;
		}
	}
	bool dangerFlag2;
}
