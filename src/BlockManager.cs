using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
	/// <summary>Block types: the rows of Resources/block_attributes.csv.</summary>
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

	/// <summary>The items the player takes into the next stage.</summary>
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

	/// <summary>The stage's score, which cleared blocks add to.</summary>
	[SerializeField]
	Score score;

	int colourTotal;
	bool comboActive;
	/// <summary>New blocks whose colour is chosen where they end up, once the cells of a clear have all
	/// been refilled.</summary>
	readonly List<Block> fresh = new List<Block>();
	Block catchBlock;
	Vector3 catchPoint;
	float idleTime;
	float slowTimer;

	void Awake()
	{
		LoadAttributes();
	}

	/// <summary>Resources/block_attributes.csv: a row a type, a column a Block.Attribute field (empty
	/// cells keep the field's default; lists split by ";").</summary>
	void LoadAttributes()
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "block_attributes.csv"));
		string[] columns = lines[0].Split(',');
		blockAttributeList.Clear();
		foreach(string line in lines.Skip(1).Where(line => line.Length > 0))
		{
			Block.Attribute attribute = new Block.Attribute();
			string[] cells = line.Split(',');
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
		if(type == typeof(List<int>)) return text.Split(';').Select(int.Parse).ToList();
		if(type == typeof(List<string>)) return text.Split(';').ToList();
		return text;
	}

	Block.Attribute Attribute(Block block)
	{
		return blockAttributeList[block.type];
	}

	IEnumerable<Block> Blocks()
	{
		for(int y = 0; y < blockTotalY; y++)
		{
			for(int x = 0; x < blockTotalX; x++)
			{
				yield return blocks[y, x];
			}
		}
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
		Recolour(Blocks().Where(block => Attribute(block).sameCheckFlag).ToList());
	}

	/// <summary>New colours for these blocks until the board has a move.</summary>
	void Recolour(List<Block> recoloured)
	{
		for(int tries = 0; tries < 100 && FindMove() == null; tries++)
		{
			foreach(Block block in recoloured)
			{
				block.ChangeBlockColor(NewColour(block.indexX, block.indexY));
			}
		}
	}

	/// <summary>The stage table's board: its colours, fixed cells, plates and clear blocks, random
	/// plain blocks elsewhere, and the items the player brought.</summary>
	void BuildBoard()
	{
		int row = WorldManager.GetStageNumber() - 1;
		colourTotal = int.Parse(WorldManager.GetStageData(row, StageData.DataOffset.Colors));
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
					block.ChangeBlockColor(NewColour(x, y));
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

		foreach(Type item in startCreateBlocks)
		{
			if(free.Count == 0) break;
			Block block = free[UnityEngine.Random.Range(0, free.Count)];
			free.Remove(block);
			block.SetType((int)item);
			Spend(item);
		}
		Recolour(free);
	}

	/// <summary>
	/// A carried item is spent as the board places it.
	/// </summary>
	static void Spend(Type item)
	{
		SaveData.Data data = SaveData.instance.data;
		switch(item)
		{
		case Type.SameColorRelease: data.rainbowPoint--; break;
		case Type.Slow: data.slowPoint--; break;
		case Type.Bomb: data.bombPoint--; break;
		case Type.CrossRelease: data.crossPoint--; break;
		}
	}

	/// <summary>Counts a new block among the clear blocks, enemies and bosses on the board (Block
	/// counts a clear block off when it is collected, BlockReleaseAndCreate an enemy).</summary>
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

	/// <summary>A colour in play that makes no run with the blocks around the cell.</summary>
	int NewColour(int x, int y)
	{
		List<int> colours = Enumerable.Range(0, colourTotal).Where(colour => !WouldRun(x, y, colour)).ToList();
		return colours.Count > 0 ? colours[UnityEngine.Random.Range(0, colours.Count)] : UnityEngine.Random.Range(0, colourTotal);
	}

	bool WouldRun(int x, int y, int colour)
	{
		int across = 1, down = 1;
		for(int i = x - 1; Same(i, y, colour); i--) across++;
		for(int i = x + 1; Same(i, y, colour); i++) across++;
		for(int i = y - 1; Same(x, i, colour); i--) down++;
		for(int i = y + 1; Same(x, i, colour); i++) down++;
		return across >= 3 || down >= 3;
	}

	/// <summary>Whether the cell holds a matching block of that colour (not a cell being laid out).</summary>
	bool Same(int x, int y, int colour)
	{
		return x >= 0 && y >= 0 && x < blockTotalX && y < blockTotalY && blocks[y, x] != null
			&& Attribute(blocks[y, x]).sameCheckFlag && blocks[y, x].blockColor == colour;
	}
	#endregion

	void Update()
	{
		if(blocks == null)
		{
			return;
		}
		UpdateSlow();
		foreach(Block block in fresh.OrderByDescending(block => block.indexY))
		{
			block.ChangeBlockColor(NewColour(block.indexX, block.indexY));
		}
		fresh.Clear();
		fallTotal = Blocks().Count(block => block.status == Block.Status.Fall);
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

	/// <summary>The block under a screen point that takes touch, or null.</summary>
	Block BlockAt(Vector3 point)
	{
		foreach(Block block in Blocks())
		{
			Vector3 screen = eyeCamera.WorldToScreenPoint(block.transform.position);
			if(Mathf.Abs(screen.x - point.x) <= CellSize / 2 && Mathf.Abs(screen.y - point.y) <= CellSize / 2)
			{
				return block.catchForgive && block.status == Block.Status.Wait ? block : null;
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

	/// <summary>The blocks trade cells; the plates stay with the cells.</summary>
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

	/// <summary>Whether either block's attributes name the other's type as a pair that does
	/// something when swapped.</summary>
	bool SpecialPair(Block a, Block b)
	{
		return Pairs(Attribute(a)).Contains(b.type) || Pairs(Attribute(b)).Contains(a.type);
	}

	static IEnumerable<int> Pairs(Block.Attribute attribute)
	{
		return attribute.swapReleaseTypeSameColorList.Concat(attribute.swapReleaseTypeSameColorLineReleaseList)
			.Concat(attribute.swapReleaseTypeDoubleSameColorReleaseList).Concat(attribute.swapReleaseTypeAllReleaseList)
			.Concat(attribute.swapReleaseTypeCrossReleaseList).Concat(attribute.swapReleaseTypeNineCrossReleaseList)
			.Concat(attribute.swapReleaseTypeNineBombList).Concat(attribute.swapPossibleTypeList);
	}

	/// <summary>Whether trading the two cells would make a run.</summary>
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

	/// <summary>Whether two blocks are neighbours whose swap makes a run or pairs a special pair.</summary>
	bool Move(Block a, Block b)
	{
		return a != null && b != null && Math.Abs(a.indexX - b.indexX) + Math.Abs(a.indexY - b.indexY) == 1
			&& Attribute(a).swapPossible && Attribute(b).swapPossible && Block.Lock2SwapSuccessCheck(a, b) && (SpecialPair(a, b) || MakesRun(a, b));
	}

	/// <summary>A pair of neighbours whose swap would make a run or a special pair; null when the
	/// board has no move.</summary>
	Block[] FindMove()
	{
		foreach(Block a in Blocks())
		{
			foreach(Block b in new[] { a.indexX + 1 < blockTotalX ? blocks[a.indexY, a.indexX + 1] : null, a.indexY + 1 < blockTotalY ? blocks[a.indexY + 1, a.indexX] : null })
			{
				if(Move(a, b))
				{
					return new[] { a, b };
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
		foreach(List<Block> row in across)
		{
			foreach(List<Block> column in down)
			{
				Block corner = row.Intersect(column).FirstOrDefault();
				if(corner != null && row.Count < 5 && column.Count < 5)
				{
					changes[Chosen(row.Concat(column), corner)] = SpecialType(a => a.specialCreateCross ? 1 : 100, 1);
					crossed.Add(row);
					crossed.Add(column);
				}
			}
		}
		foreach(List<Block> run in across.Concat(down).Where(run => !crossed.Contains(run)))
		{
			bool isRow = across.Contains(run);
			int type = SpecialType(a => isRow ? a.specialCreateSameX : a.specialCreateSameY, run.Count);
			if(type >= 0)
			{
				changes[Chosen(run, run[run.Count / 2])] = type;
			}
		}

		HashSet<Block> matched = new HashSet<Block>(across.Concat(down).SelectMany(run => run));
		List<Block> released = matched.Where(block => !changes.ContainsKey(block)).ToList();
		foreach(Block block in matched.SelectMany(Neighbours).Where(block => Attribute(block).sideReleaseFlag))
		{
			released.Add(block);
		}
		released.AddRange(Blocks().Where(block => Attribute(block).autoRelease && !block.releaseFlag));
		List<Block> pending = Blocks().Where(block => block.changeTypeTemp > 0 && !block.releaseFlag && !Attribute(block).enemyFlag && Attribute(block).releasePossible).ToList();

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
		foreach(Block block in pending)
		{
			block.TypeChangeTweenStart(block.changeTypeTemp, false);
		}
		foreach(Block block in released)
		{
			block.ReleaseTweenStart();
		}
		Send(judgeTimingCallMethodList);
	}

	/// <summary>Runs of three or more still blocks of one colour, across or down.</summary>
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

	/// <summary>The type whose threshold is the highest one the run reaches; -1 for none.</summary>
	int SpecialType(Func<Block.Attribute, int> threshold, int length)
	{
		int type = -1;
		for(int i = 0; i < blockAttributeList.Count; i++)
		{
			int need = threshold(blockAttributeList[i]);
			if(need <= length && (type < 0 || need > threshold(blockAttributeList[type])))
			{
				type = i;
			}
		}
		return type;
	}

	/// <summary>The swapped block when it is in the run, else the given one.</summary>
	Block Chosen(IEnumerable<Block> run, Block otherwise)
	{
		if(run.Contains(catchBlockPrev)) return catchBlockPrev;
		if(run.Contains(swapBlockPrev)) return swapBlockPrev;
		return otherwise;
	}

	IEnumerable<Block> Neighbours(Block block)
	{
		int x = block.indexX, y = block.indexY;
		if(x > 0) yield return blocks[y, x - 1];
		if(x + 1 < blockTotalX) yield return blocks[y, x + 1];
		if(y > 0) yield return blocks[y - 1, x];
		if(y + 1 < blockTotalY) yield return blocks[y + 1, x];
	}

	/// <summary>Every block shrinks away; the last to finish calls CreateBlocks.</summary>
	void ResetBoard()
	{
		resetBlockCount = blockTotalX * blockTotalY;
		foreach(Block block in Blocks())
		{
			block.ResetTweenStart();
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
		fallTotal = Blocks().Count(block => block.status == Block.Status.Fall);
		for(int row = top; row <= y; row++)
		{
			blocks[row, x].SetPlateLife(plates[row - top]);
		}
	}

	/// <summary>A new block for the top: a clear block while some are still to come, else a random
	/// type in a colour in play that makes no run where it lands.</summary>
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
		int clear = Array.FindIndex(missing, count => count > 0);
		if(clear >= 0)
		{
			block.blockColor = clear;
			block.SetType((int)Type.ClearBlock);
		}
		else
		{
			block.TypeRandom();
			block.ChangeBlockColor(UnityEngine.Random.Range(0, colourTotal));
			if(Attribute(block).sameCheckFlag)
			{
				fresh.Add(block);
			}
		}
		block.sprite.transform.localScale = Attribute(block).spriteScale;
		Count(block);
	}

	/// <summary>Cleared blocks score 20 each.</summary>
	public void AddReleaseScore(Block block)
	{
		score.currentValue += 20;
	}
	#endregion

	#region ヒント
	/// <summary>After hintTime seconds with the board still, the hint mark shows between a pair that
	/// would match (the one a tutorial set, while it still does).</summary>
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
	/// <summary>Lines show only for blocks that match (the others have their own overlay).</summary>
	public bool CheckNotLineMoveType(Block block)
	{
		return !Attribute(block).sameCheckFlag;
	}

	/// <summary>A boss's life gauge, in a row of gauges 90 units apart.</summary>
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

	/// <summary>Blocks changed by a special pair are judged again.</summary>
	public void SetChangeFlagTrue()
	{
		judgeFlag = true;
	}

	/// <summary>Five moves left: every block shows its danger mark.</summary>
	public void SetMoves5Left()
	{
		foreach(Block block in Blocks())
		{
			block.dangerFlag = true;
		}
	}

	public void SlowStart(float scale, float time)
	{
		SlowStart(scale, time, false);
	}

	/// <summary>Game time runs at scale for time seconds; a shorter slow does not cut an item's
	/// slow short.</summary>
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
