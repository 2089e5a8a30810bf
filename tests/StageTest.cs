using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// A test on the Stage scene: stage 13 (no talk, no tutorial) by default, on a seeded board painted so that
/// no run stands and no swap matches, colour (x + 2y) mod 5, where a test plants what it needs.
/// </summary>
public abstract class StageTest : GameTest
{
	protected BlockManager board;
	protected StageModeManager stage;

	/// <summary>With stars, the save holds that many three-star stages first; the scene is loaded
	/// by the host's command.</summary>
	protected void Board(string scene = "Stage", int stars = 0, int number = 13)
	{
		Start();
		for (int i = 0; i < stars; i++) SaveData.instance.data.stageStars.Add(3);
		Engine.Seed(13);
		WorldManager.SetStageNumber(number);
		new Example.Host(System.IO.TextWriter.Null).Run("scene " + scene);
		Engine.Run(2);
		Paint();
	}

	/// <summary>Finds the loaded stage and paints its board.</summary>
	protected void Paint()
	{
		board = (BlockManager)Object.FindObjectOfType(typeof(BlockManager));
		stage = (StageModeManager)Object.FindObjectOfType(typeof(StageModeManager));
		for (int y = 0; y < 9; y++)
			for (int x = 0; x < 9; x++)
				board.blocks[y, x].ChangeBlockColor((x + 2 * y) % 5);
	}

	/// <summary>Plants a move: swapping row 3 column 5 down makes row 4 columns 3 to 5 one colour.</summary>
	protected void PlantedSwap()
	{
		Cell(4, 4).ChangeBlockColor(1);
		Swap(3, 5, 4, 5);
		Settle();
	}

	protected static GameObject Shown(string name)
	{
		return Example.Host.Find(name);
	}

	protected Block Cell(int row, int column)
	{
		return board.blocks[row, column];
	}

	protected void Swap(int row, int column, int row2, int column2)
	{
		Vector3 from = board.eyeCamera.WorldToScreenPoint(Cell(row, column).transform.position);
		Vector3 to = board.eyeCamera.WorldToScreenPoint(Cell(row2, column2).transform.position);
		for (int i = 0; i <= 8; i++)
		{
			Engine.SetMouse(from + (to - from) * (i / 8f), i == 0, i == 8);
			Engine.Run(1);
		}
	}

	protected bool Still()
	{
		return board.fallTotal == 0 && board.swapTotal == 0 && board.releaseFinish == 0 && board.resetBlockCount == 0 && !board.judgeFlag;
	}

	protected void Settle()
	{
		Engine.Run(2);
		Assert.True(Engine.RunUntil(Still, 600));
		Engine.Run(2);
	}
}
