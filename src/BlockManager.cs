using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The board: blocks[y, x], row 0 at the top, cells 52 units apart. It takes the player's swaps,
/// judges runs of one colour, turns long and crossing runs into special blocks, drops the blocks
/// above a cleared one and refills from the top, shows a hint when the player waits, and resets
/// a board that has no move left.
/// </summary>
public class BlockManager : MonoBehaviour
{
	/// <summary>
	/// Block types: the rows of Resources/block_attributes.csv.
	/// </summary>
	public enum Type
	{
		Normal,
		ClearBlock,
		SameColorRelease,
		RainbowY,
		Bomb,
		MixBomb,
		LineX,
		LineY,
		MixLineX,
		MixLineY,
		CrossRelease,
		MixCross,
		Slow,
		Enemy,
		Hinder,
		Boss,
		Soil,
		Cage,
	}

	const float CellSize = 52f;

	/// <summary>
	/// The items the player takes into the next stage.
	/// </summary>
	public static List<Type> startCreateBlocks = new List<Type>();

	public Block[,] blocks;
	public int blockTotalX = 9;
	public int blockTotalY = 9;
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

	/// <summary>
	/// The stage's score, which cleared blocks add to.
	/// </summary>
	[SerializeField]
	Score score;

	int colorTotal;
	bool comboActive;
	/// <summary>
	/// New blocks whose colour is chosen where they end up, once the cells of a clear have all
	/// been refilled.
	/// </summary>
	readonly List<Block> fresh = new List<Block>();
	Block catchBlock;
	Vector3 catchPoint;
	float idleTime;
	float slowTimer;

	void Awake()
	{
		LoadAttributes();
	}

	/// <summary>
	/// Resources/block_attributes.csv: a row a type, a column a Block.Attribute field (empty
	/// cells keep the field's default; lists split by ";").
	/// </summary>
	void LoadAttributes()
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "block_attributes.csv"));
		string[] columns = lines[0].Split(',');
		blockAttributeList.Clear();
		for(int row = 1; row < lines.Length; row++)
		{
			if(lines[row].Length == 0)
			{
				continue;
			}
			Block.Attribute attribute = new Block.Attribute();
			string[] cells = lines[row].Split(',');
			for(int i = 1; i < columns.Length; i++)
			{
				if(cells[i].Length > 0)
				{
					FieldInfo field = typeof(Block.Attribute).GetField(columns[i]);
					field.SetValue(attribute, Parse(field.FieldType, cells[i]));
				}
			}
			blockAttributeList.Add(attribute);
		}
	}

	static object Parse(System.Type type, string text)
	{
		if(type == typeof(bool)) return text == "1";
		if(type == typeof(int)) return int.Parse(text);
		if(type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
		if(type == typeof(List<int>)) return new List<int>(Array.ConvertAll(text.Split(';'), int.Parse));
		if(type == typeof(List<string>)) return new List<string>(text.Split(';'));
		return text;
	}

	Block.Attribute Attribute(Block block)
	{
		return blockAttributeList[block.type];
	}

	Vector3 CellPosition(int x, int y)
	{
		return new Vector3((x - (blockTotalX - 1) / 2f) * CellSize, ((blockTotalY - 1) / 2f - y) * CellSize, 0);
	}

	#region 盤面生成
	/// <summary>
	/// The first call lays out the stage's board; later calls (a reset) give every matching block a
	/// new colour, until no run stands and a move is left.
	/// </summary>
	public void CreateBlocks()
	{
		if(blocks == null)
		{
			BuildBoard();
			return;
		}
		List<Block> recolored = new List<Block>();
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				if(Attribute(blocks[y, x]).sameCheckFlag)
				{
					recolored.Add(blocks[y, x]);
				}
			}
		}
		Recolor(recolored);
	}

	/// <summary>
	/// New colours for these blocks until the board has a move.
	/// </summary>
	void Recolor(List<Block> recolored)
	{
		for(int tries = 0; tries < 100 && FindMove() == null; tries++)
		{
			for(int i = 0; i < recolored.Count; i++)
			{
				recolored[i].ChangeBlockColor(NewColor(recolored[i].indexX, recolored[i].indexY));
			}
		}
	}

	/// <summary>
	/// The stage table's board: its colours, fixed cells, plates and clear blocks, random
	/// plain blocks elsewhere, and the items the player brought.
	/// </summary>
	void BuildBoard()
	{
		int row = WorldManager.GetStageNumber() - 1;
		colorTotal = int.Parse(WorldManager.GetStageData(row, StageData.DataOffset.Colors));
		clearBlockATotal = int.Parse(WorldManager.GetStageData(row, StageData.DataOffset.ClearA));
		clearBlockBTotal = int.Parse(WorldManager.GetStageData(row, StageData.DataOffset.ClearB));
		clearBlockCTotal = int.Parse(WorldManager.GetStageData(row, StageData.DataOffset.ClearC));
		string[] layout = WorldManager.GetStageData(row, StageData.DataOffset.Board).Split('/');
		string[] plates = WorldManager.GetStageData(row, StageData.DataOffset.Plates).Split('/');

		blocks = new Block[blockTotalY, blockTotalX];
		List<Block> free = new List<Block>();
		for(int y = 0; y < blockTotalY; y++)
		{
			string[] cells = y < layout.Length ? layout[y].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
			for(int x = 0; x < blockTotalX; x++)
			{
				Block block = (Block)Instantiate(blockBase);
				block.transform.parent = transform;
				block.transform.localScale = blockBase.transform.localScale;
				block.transform.localPosition = CellPosition(x, y);
				block.name = "Block" + y + x;
				block.indexX = x;
				block.indexY = y;
				block.gameObject.SetActive(true);
				blocks[y, x] = block;

				string[] cell = x < cells.Length && cells[x] != "." ? cells[x].Split(':') : null;
				if(cell == null)
				{
					block.SetType((int)Type.Normal);
					block.ChangeBlockColor(NewColor(x, y));
					free.Add(block);
				}
				else
				{
					block.blockColor = int.Parse(cell[1]);
					block.SetType(int.Parse(cell[0]));
				}
				if(y < plates.Length && x < plates[y].Length && plates[y][x] > '0')
				{
					block.SetPlateLife(plates[y][x] - '0');
					plateTotal++;
				}
				Count(block);
			}
		}

		for(int i = 0; i < startCreateBlocks.Count && free.Count > 0; i++)
		{
			if(!Spend(startCreateBlocks[i]))
			{
				// None held: it leaves the list as StageSelectManager.checkItemLock removes it.
				startCreateBlocks.RemoveAt(i--);
				continue;
			}
			Block block = free[UnityEngine.Random.Range(0, free.Count)];
			free.Remove(block);
			block.SetType((int)startCreateBlocks[i]);
		}
		Recolor(free);
	}

	/// <summary>
	/// A carried item is spent as the board places it; false when none is held.
	/// </summary>
	static bool Spend(Type item)
	{
		SaveData.Data data = SaveData.instance.data;
		switch(item)
		{
		case Type.SameColorRelease: return Spend(ref data.rainbowPoint);
		case Type.Slow: return Spend(ref data.slowPoint);
		case Type.Bomb: return Spend(ref data.bombPoint);
		case Type.CrossRelease: return Spend(ref data.crossPoint);
		}
		return true;
	}

	static bool Spend(ref int held)
	{
		if(held <= 0)
		{
			return false;
		}
		held--;
		return true;
	}

	/// <summary>
	/// Counts a new block among the clear blocks, enemies and bosses on the board (Block
	/// counts a clear block off when it is collected, BlockReleaseAndCreate an enemy).
	/// </summary>
	void Count(Block block)
	{
		Block.Attribute attribute = Attribute(block);
		if(attribute.clearBlockFlag)
		{
			clearBlockExist++;
			switch(block.blockColor)
			{
			case 0: clearBlockAExist++; break;
			case 1: clearBlockBExist++; break;
			case 2: clearBlockCExist++; break;
			}
		}
		if(attribute.enemyFlag) enemyTotal++;
		if(attribute.bossFlag) bossFlag = true;
	}

	/// <summary>
	/// A colour in play that makes no run with the blocks around the cell.
	/// </summary>
	int NewColor(int x, int y)
	{
		List<int> colors = new List<int>();
		for(int color = 0; color < colorTotal; color++)
		{
			if(!WouldRun(x, y, color))
			{
				colors.Add(color);
			}
		}
		return colors.Count > 0 ? colors[UnityEngine.Random.Range(0, colors.Count)] : UnityEngine.Random.Range(0, colorTotal);
	}

	bool WouldRun(int x, int y, int color)
	{
		int across = 1, down = 1;
		for(int i = x - 1; Same(i, y, color); i--) across++;
		for(int i = x + 1; Same(i, y, color); i++) across++;
		for(int i = y - 1; Same(x, i, color); i--) down++;
		for(int i = y + 1; Same(x, i, color); i++) down++;
		return across >= 3 || down >= 3;
	}

	/// <summary>
	/// Whether the cell holds a matching block of that colour (not a cell being laid out).
	/// </summary>
	bool Same(int x, int y, int color)
	{
		return x >= 0 && y >= 0 && x < blockTotalX && y < blockTotalY && blocks[y, x] != null
			&& Attribute(blocks[y, x]).sameCheckFlag && blocks[y, x].blockColor == color;
	}
	#endregion

	void Update()
	{
		if(blocks == null)
		{
			return;
		}
		UpdateSlow();
		// The lowest first.
		for(int y = blockTotalY - 1; y >= 0; y--)
		{
			for(int i = 0; i < fresh.Count; i++)
			{
				if(fresh[i].indexY == y)
				{
					fresh[i].ChangeBlockColor(NewColor(fresh[i].indexX, y));
				}
			}
		}
		fresh.Clear();
		fallTotal = FallTotal();
		// A clear by an item (the hammer, the rainbow) ends in a combo too.
		if(releaseFinish > 0)
		{
			comboActive = true;
		}
		bool still = fallTotal == 0 && swapTotal == 0 && releaseFinish == 0 && resetBlockCount == 0;
		UpdateInput(still);
		if(still && judgeFlag)
		{
			judgeFlag = false;
			Judge();
			still = releaseFinish == 0 && resetBlockCount == 0;
		}
		UpdateHint(still);
	}

	#region 入力
	/// <summary>
	/// A press on a block that takes touch, then a drag of half a cell toward a neighbour, tries a
	/// swap with it.
	/// </summary>
	void UpdateInput(bool still)
	{
		if(Input.GetMouseButtonDown(0) && still && !stopFlag && !swapEndFlag)
		{
			catchBlock = BlockAt(Input.mousePosition);
			catchPoint = Input.mousePosition;
		}
		if(catchBlock != null)
		{
			Vector3 drag = Input.mousePosition - catchPoint;
			if(Mathf.Abs(drag.x) > CellSize / 2 || Mathf.Abs(drag.y) > CellSize / 2)
			{
				int x = catchBlock.indexX;
				int y = catchBlock.indexY;
				if(Mathf.Abs(drag.x) > Mathf.Abs(drag.y)) x += drag.x > 0 ? 1 : -1;
				else y += drag.y > 0 ? -1 : 1;
				if(x >= 0 && y >= 0 && x < blockTotalX && y < blockTotalY && blocks[y, x].catchForgive)
				{
					Swap(catchBlock, blocks[y, x]);
				}
				catchBlock = null;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			catchBlock = null;
		}
	}

	/// <summary>
	/// The block under a screen point that takes touch, or null.
	/// </summary>
	Block BlockAt(Vector3 point)
	{
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				Block block = blocks[y, x];
				Vector3 screen = eyeCamera.WorldToScreenPoint(block.transform.position);
				if(Mathf.Abs(screen.x - point.x) <= CellSize / 2 && Mathf.Abs(screen.y - point.y) <= CellSize / 2)
				{
					return block.catchForgive && block.status == Block.Status.Wait ? block : null;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// A swap that makes a run, or pairs a special pair, exchanges the two cells; any other swap
	/// bounces back.
	/// </summary>
	void Swap(Block a, Block b)
	{
		if(!Block.Lock2SwapSuccessCheck(a, b) || !Attribute(a).swapPossible || !Attribute(b).swapPossible || !(SpecialPair(a, b) || MakesRun(a, b)))
		{
			a.SwapStart(b, false);
			b.SwapStart(a, false);
			return;
		}
		Exchange(a, b);
		catchBlockPrev = a;
		swapBlockPrev = b;
		a.SwapStart(b, true);
		b.SwapStart(a, true);
		comboActive = true;
		Send(swapSuccessCallMethodList);
	}

	static void Send(List<CallMethod> methods)
	{
		foreach(CallMethod method in methods.ToArray())
		{
			method.Send();
		}
	}

	/// <summary>
	/// The blocks trade cells; the plates stay with the cells.
	/// </summary>
	void Exchange(Block a, Block b)
	{
		int ax = a.indexX, ay = a.indexY, aPlate = a.plateLife;
		Place(a, b.indexX, b.indexY);
		Place(b, ax, ay);
		a.SetPlateLife(b.plateLife);
		b.SetPlateLife(aPlate);
	}

	void Place(Block block, int x, int y)
	{
		blocks[y, x] = block;
		block.indexX = x;
		block.indexY = y;
		block.transform.localPosition = CellPosition(x, y);
	}

	/// <summary>
	/// Whether either block's attributes name the other's type as a pair that does
	/// something when swapped.
	/// </summary>
	bool SpecialPair(Block a, Block b)
	{
		return Pairs(Attribute(a), b.type) || Pairs(Attribute(b), a.type);
	}

	static bool Pairs(Block.Attribute attribute, int type)
	{
		return attribute.swapReleaseTypeSameColorList.Contains(type) || attribute.swapReleaseTypeSameColorLineReleaseList.Contains(type)
			|| attribute.swapReleaseTypeDoubleSameColorReleaseList.Contains(type) || attribute.swapReleaseTypeAllReleaseList.Contains(type)
			|| attribute.swapReleaseTypeCrossReleaseList.Contains(type) || attribute.swapReleaseTypeNineCrossReleaseList.Contains(type)
			|| attribute.swapReleaseTypeNineBombList.Contains(type) || attribute.swapPossibleTypeList.Contains(type);
	}

	/// <summary>
	/// Whether trading the two cells would make a run.
	/// </summary>
	bool MakesRun(Block a, Block b)
	{
		int ax = a.indexX, ay = a.indexY, bx = b.indexX, by = b.indexY;
		blocks[ay, ax] = b;
		blocks[by, bx] = a;
		bool run = RunAt(ax, ay) || RunAt(bx, by);
		blocks[ay, ax] = a;
		blocks[by, bx] = b;
		return run;
	}

	bool RunAt(int x, int y)
	{
		Block block = blocks[y, x];
		return Attribute(block).sameCheckFlag && WouldRun(x, y, block.blockColor);
	}

	/// <summary>
	/// Whether two blocks are neighbours whose swap makes a run or pairs a special pair.
	/// </summary>
	bool Move(Block a, Block b)
	{
		return a != null && b != null && Math.Abs(a.indexX - b.indexX) + Math.Abs(a.indexY - b.indexY) == 1
			&& Attribute(a).swapPossible && Attribute(b).swapPossible && Block.Lock2SwapSuccessCheck(a, b) && (SpecialPair(a, b) || MakesRun(a, b));
	}

	/// <summary>
	/// A pair of neighbours whose swap would make a run or a special pair; null when the
	/// board has no move.
	/// </summary>
	Block[] FindMove()
	{
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				if(x + 1 < blockTotalX && Move(blocks[y, x], blocks[y, x + 1]))
				{
					return new Block[] { blocks[y, x], blocks[y, x + 1] };
				}
				if(y + 1 < blockTotalY && Move(blocks[y, x], blocks[y + 1, x]))
				{
					return new Block[] { blocks[y, x], blocks[y + 1, x] };
				}
			}
		}
		return null;
	}
	#endregion

	#region 判定
	/// <summary>
	/// Releases every run of three or more, turning one block of a long or crossing run into its
	/// special type, with the side-released neighbours and the blocks that release on their own.
	/// When nothing is left to release, the combo ends, and a board with no move is reset.
	/// </summary>
	void Judge()
	{
		List<List<Block>> across = Runs(true);
		List<List<Block>> down = Runs(false);
		Dictionary<Block, int> changes = new Dictionary<Block, int>();
		HashSet<List<Block>> crossed = new HashSet<List<Block>>();
		for(int i = 0; i < across.Count; i++)
		{
			for(int j = 0; j < down.Count; j++)
			{
				Block corner = null;
				for(int k = 0; k < across[i].Count && corner == null; k++)
				{
					if(down[j].Contains(across[i][k]))
					{
						corner = across[i][k];
					}
				}
				if(corner != null && across[i].Count < 5 && down[j].Count < 5)
				{
					List<Block> both = new List<Block>(across[i]);
					both.AddRange(down[j]);
					changes[Chosen(both, corner)] = SpecialType(Shape.Cross, 1);
					crossed.Add(across[i]);
					crossed.Add(down[j]);
				}
			}
		}
		List<List<Block>> runs = new List<List<Block>>(across);
		runs.AddRange(down);
		for(int i = 0; i < runs.Count; i++)
		{
			List<Block> run = runs[i];
			int type = crossed.Contains(run) ? -1 : SpecialType(i < across.Count ? Shape.Across : Shape.Down, run.Count);
			if(type >= 0)
			{
				changes[Chosen(run, run[run.Count / 2])] = type;
			}
		}

		HashSet<Block> matched = new HashSet<Block>();
		List<Block> released = new List<Block>();
		for(int i = 0; i < runs.Count; i++)
		{
			for(int j = 0; j < runs[i].Count; j++)
			{
				if(matched.Add(runs[i][j]) && !changes.ContainsKey(runs[i][j]))
				{
					released.Add(runs[i][j]);
				}
			}
		}
		foreach(Block block in matched)
		{
			int x = block.indexX, y = block.indexY;
			SideRelease(released, x - 1, y);
			SideRelease(released, x + 1, y);
			SideRelease(released, x, y - 1);
			SideRelease(released, x, y + 1);
		}
		List<Block> pending = new List<Block>();
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				Block block = blocks[y, x];
				Block.Attribute attribute = Attribute(block);
				if(attribute.autoRelease && !block.releaseFlag)
				{
					released.Add(block);
				}
				if(block.changeTypeTemp > 0 && !block.releaseFlag && !attribute.enemyFlag && attribute.releasePossible)
				{
					pending.Add(block);
				}
			}
		}

		if(changes.Count == 0 && released.Count == 0 && pending.Count == 0)
		{
			if(comboActive)
			{
				comboActive = false;
				Send(comboFinishCallMethodList);
				comboCount = 0;
			}
			if(FindMove() == null)
			{
				ResetBoard();
			}
			return;
		}

		comboActive = true;
		comboCount++;
		foreach(KeyValuePair<Block, int> change in changes)
		{
			change.Key.TypeChangeTweenStart(change.Value);
		}
		for(int i = 0; i < pending.Count; i++)
		{
			pending[i].TypeChangeTweenStart(pending[i].changeTypeTemp, false);
		}
		for(int i = 0; i < released.Count; i++)
		{
			released[i].ReleaseTweenStart();
		}
		Send(judgeTimingCallMethodList);
	}

	/// <summary>
	/// Runs of three or more still blocks of one colour, across or down.
	/// </summary>
	List<List<Block>> Runs(bool across)
	{
		List<List<Block>> runs = new List<List<Block>>();
		int lines = across ? blockTotalY : blockTotalX;
		int length = across ? blockTotalX : blockTotalY;
		for(int line = 0; line < lines; line++)
		{
			List<Block> run = new List<Block>();
			for(int i = 0; i <= length; i++)
			{
				Block block = i < length ? (across ? blocks[line, i] : blocks[i, line]) : null;
				bool matches = block != null && Attribute(block).sameCheckFlag && !block.releaseFlag && block.status == Block.Status.Wait;
				if(matches && run.Count > 0 && run[0].blockColor == block.blockColor)
				{
					run.Add(block);
					continue;
				}
				if(run.Count >= 3) runs.Add(run);
				run = matches ? new List<Block> { block } : new List<Block>();
			}
		}
		return runs;
	}

	enum Shape
	{
		Across,
		Down,
		Cross,
	}

	/// <summary>
	/// The type whose threshold is the highest one the run reaches; -1 for none.
	/// </summary>
	int SpecialType(Shape shape, int length)
	{
		int type = -1;
		for(int i = 0; i < blockAttributeList.Count; i++)
		{
			int need = Threshold(blockAttributeList[i], shape);
			if(need <= length && (type < 0 || need > Threshold(blockAttributeList[type], shape)))
			{
				type = i;
			}
		}
		return type;
	}

	/// <summary>
	/// The run length a type needs to be made of a run of that shape.
	/// </summary>
	static int Threshold(Block.Attribute attribute, Shape shape)
	{
		if(shape == Shape.Cross) return attribute.specialCreateCross ? 1 : 100;
		return shape == Shape.Across ? attribute.specialCreateSameX : attribute.specialCreateSameY;
	}

	/// <summary>
	/// The swapped block when it is in the run, else the given one.
	/// </summary>
	Block Chosen(List<Block> run, Block otherwise)
	{
		if(run.Contains(catchBlockPrev)) return catchBlockPrev;
		if(run.Contains(swapBlockPrev)) return swapBlockPrev;
		return otherwise;
	}

	/// <summary>
	/// A block beside a run is released with it when its type says so.
	/// </summary>
	void SideRelease(List<Block> released, int x, int y)
	{
		if(x >= 0 && y >= 0 && x < blockTotalX && y < blockTotalY && Attribute(blocks[y, x]).sideReleaseFlag)
		{
			released.Add(blocks[y, x]);
		}
	}

	/// <summary>
	/// Every block shrinks away; the last to finish calls CreateBlocks.
	/// </summary>
	void ResetBoard()
	{
		resetBlockCount = blockTotalX * blockTotalY;
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				blocks[y, x].ResetTweenStart();
			}
		}
	}
	#endregion

	#region 消去と補充
	/// <summary>
	/// A cleared block leaves its cell: the blocks above it move down a cell and fall, up to one
	/// that does not fall, and the cleared block comes back at the top as a new one. Plates stay
	/// with their cells.
	/// </summary>
	public void BlockReleaseAndCreate(int x, int y)
	{
		Block released = blocks[y, x];
		if(Attribute(released).enemyFlag)
		{
			enemyTotal--;
		}
		int top = y;
		while(top > 0 && Attribute(blocks[top - 1, x]).fallFlag)
		{
			top--;
		}
		int[] plates = new int[y - top + 1];
		for(int row = top; row <= y; row++)
		{
			plates[row - top] = blocks[row, x].plateLife;
		}
		for(int row = y; row > top; row--)
		{
			Block block = blocks[row - 1, x];
			Place(block, x, row);
			block.blockPosY += CellSize;
			if(!block.releaseFlag) block.status = Block.Status.Fall;
		}
		Place(released, x, top);
		Renew(released);
		released.blockPosY = top + 1 < blockTotalY ? Math.Max(CellSize, blocks[top + 1, x].blockPos.y + CellSize) : CellSize;
		released.status = Block.Status.Fall;
		fallTotal = FallTotal();
		for(int row = top; row <= y; row++)
		{
			blocks[row, x].SetPlateLife(plates[row - top]);
		}
	}

	int FallTotal()
	{
		int total = 0;
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				if(blocks[y, x].status == Block.Status.Fall)
				{
					total++;
				}
			}
		}
		return total;
	}

	/// <summary>
	/// A new block for the top: a clear block while some are still to come, else a random
	/// type in a colour in play that makes no run where it lands.
	/// </summary>
	void Renew(Block block)
	{
		block.releaseFlag = false;
		block.bombReleaseFlag = false;
		block.nineBombFlag = false;
		block.swapBlock = null;
		block.changeTypeTemp = 0;
		block.dangerFlag = false;
		block.sprite.transform.localEulerAngles = Vector3.zero;
		int[] missing = { clearBlockATotal - clearBlockAExist, clearBlockBTotal - clearBlockBExist, clearBlockCTotal - clearBlockCExist };
		int clear = 0;
		while(clear < missing.Length && missing[clear] <= 0)
		{
			clear++;
		}
		if(clear < missing.Length)
		{
			block.blockColor = clear;
			block.SetType((int)Type.ClearBlock);
		}
		else
		{
			block.TypeRandom();
			block.ChangeBlockColor(UnityEngine.Random.Range(0, colorTotal));
			if(Attribute(block).sameCheckFlag)
			{
				fresh.Add(block);
			}
		}
		block.sprite.transform.localScale = Attribute(block).spriteScale;
		Count(block);
	}

	/// <summary>
	/// Cleared blocks score 20 each.
	/// </summary>
	public void AddReleaseScore(Block block)
	{
		score.currentValue += 20;
	}
	#endregion

	#region ヒント
	/// <summary>
	/// After hintTime seconds with the board still, the hint mark shows between a pair that
	/// would match (the one a tutorial set, while it still does).
	/// </summary>
	void UpdateHint(bool still)
	{
		idleTime = still && catchBlock == null && !stopFlag && !swapEndFlag ? idleTime + Time.deltaTime : 0;
		bool show = idleTime >= hintTime;
		if(show && !Move(hintBlockA, hintBlockB))
		{
			Block[] move = FindMove();
			show = move != null;
			if(show)
			{
				hintBlockA = move[0];
				hintBlockB = move[1];
			}
		}
		hintMark.gameObject.SetActive(show);
		if(show)
		{
			hintMark.transform.localPosition = (hintBlockA.transform.localPosition + hintBlockB.transform.localPosition) / 2;
		}
	}
	#endregion

	#region 演出
	/// <summary>
	/// Lines show only for blocks that match (the others have their own overlay).
	/// </summary>
	public bool CheckNotLineMoveType(Block block)
	{
		return !Attribute(block).sameCheckFlag;
	}

	/// <summary>
	/// A boss's life gauge, in a row of gauges 90 units apart.
	/// </summary>
	public void CreateBossGauge(string spriteName, Block block)
	{
		BossGauge gauge = new GameObject("BossGauge").AddComponent<BossGauge>();
		gauge.transform.parent = transform;
		gauge.transform.localPosition = Vector3.right * bossGauges.Count * 90f;
		gauge.face = new GameObject("face").AddComponent<UISprite>();
		gauge.face.transform.parent = gauge.transform;
		gauge.face.spriteName = spriteName;
		gauge.gauge = new GameObject("gauge").AddComponent<UISprite>();
		gauge.gauge.transform.parent = gauge.transform;
		bossGauges.Add(gauge);
		Attribute(block).bossGauge = gauge;
	}

	public string GetTimeBombSprite(int count)
	{
		return "timebomb_" + count;
	}

	/// <summary>
	/// Blocks changed by a special pair are judged again.
	/// </summary>
	public void SetChangeFlagTrue()
	{
		judgeFlag = true;
	}

	/// <summary>
	/// Five moves left: every block shows its danger mark.
	/// </summary>
	public void SetMoves5Left()
	{
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				blocks[y, x].dangerFlag = true;
			}
		}
	}

	public void SlowStart(float scale, float time)
	{
		SlowStart(scale, time, false);
	}

	/// <summary>
	/// Game time runs at scale for time seconds; a shorter slow does not cut an item's
	/// slow short.
	/// </summary>
	public void SlowStart(float scale, float time, bool item)
	{
		if(item || time > slowTimer)
		{
			slowTimer = time;
		}
		Time.timeScale = scale;
	}

	void UpdateSlow()
	{
		if(slowTimer <= 0 || Time.timeScale <= 0)
		{
			return;
		}
		slowTimer -= Time.deltaTime / Time.timeScale;
		if(slowTimer <= 0)
		{
			Time.timeScale = 1f;
		}
	}
	#endregion
}
