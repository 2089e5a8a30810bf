/*
 * Drives the match-three board through StageTest's helpers. Each test builds a board, recolors or
 * retypes a few cells to plant a move, swaps two cells and lets the board settle. It then checks
 * clears, refills, moves, special blocks, plates, the no-move reset and the hint. Cells are
 * addressed as Cell(row, column) on a 9 × 9 grid, and a cleared cell is refilled by the block
 * above it dropping one row.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class BoardTests : StageTest
{
	[Fact]
	public void AMatchingSwapClearsThreeRefillsAndSpendsAMove()
	{
		Board();
		// The recolorings here fit a base layout of (indexX + 2 × indexY) % 5, the pattern the
		// reset test compares against. Row 4 then holds color 1 at columns 3 and 4, and the block
		// at (3, 5), also color 1, completes the run when it is swapped down into (4, 5).
		Cell(4, 4).ChangeBlockColor(1);
		Block above = Cell(3, 3);
		int moves = stage.restTouch;

		Swap(3, 5, 4, 5);
		Settle();

		Assert.True(board.colorReleaseCounts[1] >= 3);
		Assert.Equal(moves - 1, stage.restTouch);
		Assert.True(stage.score.currentValue > 0);
		// The block above the cleared cell (4, 3) falls one row into it, so the same object is now
		// found one row lower.
		Assert.Same(above, Cell(4, 3));
		Assert.True(board.blocks.Cast<Block>().All(block => block.status == Block.Status.Wait && !block.releaseFlag));
	}

	[Fact]
	public void ASwapThatMatchesNothingBouncesAndCostsNothing()
	{
		Board();
		Block left = Cell(0, 0);
		int moves = stage.restTouch;

		Swap(0, 0, 0, 1);
		Settle();

		Assert.Same(left, Cell(0, 0));
		Assert.Equal(moves, stage.restTouch);
		Assert.Equal(0, board.releaseTotal);
	}

	[Fact]
	public void FourInARowMakesALineBlockAndFiveARainbow()
	{
		Board();
		Cell(4, 2).ChangeBlockColor(1);
		Cell(4, 4).ChangeBlockColor(1);
		Block moved = Cell(3, 5);
		Swap(3, 5, 4, 5);
		Settle();
		// Columns 2 to 5 of row 4 make four of color 1, and the block moved into the run becomes
		// the LineX block.
		Assert.Equal((int)BlockManager.Type.LineX, moved.type);

		Board();
		foreach (int column in new[] { 1, 2, 4 }) Cell(4, column).ChangeBlockColor(1);
		// Recoloring columns 1, 2 and 4 gives a run of five over columns 1 to 5, and column 0 is
		// set to 3 so that the run stops there.
		Cell(4, 0).ChangeBlockColor(3);
		moved = Cell(3, 5);
		Swap(3, 5, 4, 5);
		Settle();
		Assert.Equal((int)BlockManager.Type.SameColorRelease, moved.type);
	}

	[Fact]
	public void ALineBlockClearsItsRow()
	{
		Board();
		Cell(4, 4).ChangeBlockColor(1);
		Cell(4, 3).SetType((int)BlockManager.Type.LineX);
		// Column 5 is taken from row 3 because that is the block the swap moves into (4, 5).
		Block[] row = Enumerable.Range(0, 9).Select(column => column == 5 ? Cell(3, 5) : Cell(4, column)).ToArray();

		Swap(3, 5, 4, 5);
		// The flags are read as soon as the release finishes, before Settle refills the row and
		// clears them.
		Engine.RunUntil(() => board.releaseFinish > 0, 60);
		Assert.All(row, block => Assert.True(block.releaseFlag));
		Settle();
		Assert.True(board.releaseTotal >= 9);
	}

	[Fact]
	public void APlateUnderAClearedBlockLosesALifeAndStaysInItsCell()
	{
		Board();
		Cell(4, 3).SetPlateLife(2);
		// A clear on row 3 leaves the plate and sets the cells above it to no plate.
		Cell(3, 4).ChangeBlockColor(4);
		Swap(2, 5, 3, 5);
		Settle();
		Assert.Equal(2, Cell(4, 3).plateLife);

		Paint();
		PlantedSwap();
		// After the planted swap the plate at (4, 3) loses one of its two lives and stays fully
		// shown.
		Assert.Equal(1, Cell(4, 3).plateLife);
		Assert.Equal(1f, Cell(4, 3).plateSprite.alpha);
		Assert.Equal(0, Cell(3, 3).plateLife);
	}

	[Fact]
	public void ABoardWithNoMoveLeftIsReset()
	{
		Board();
		// Setting judgeFlag asks for a move check, and two frames later all 81 blocks are marked
		// for the reset.
		board.judgeFlag = true;
		Engine.Run(2);
		Assert.Equal(81, board.resetBlockCount);

		Settle();
		Assert.Equal(0, board.resetBlockCount);
		// At least one block must leave the starting color pattern, so a reset that refilled the
		// same colors fails here.
		Assert.Contains(board.blocks.Cast<Block>(), block => block.blockColor != (block.indexX + 2 * block.indexY) % 5);
	}

	[Fact]
	public void TheHintMarksTheOneMove()
	{
		Board();
		Cell(4, 4).ChangeBlockColor(1);
		// hintTime is turned into frames at 60 a second. With a hintTime of 5, the mark is still
		// hidden at frame 290 and shown by frame 310.
		Engine.Run((int)(board.hintTime * 60) - 10);
		Assert.False(board.hintMark.gameObject.activeSelf);

		Engine.Run(20);
		Assert.True(board.hintMark.gameObject.activeSelf);
		Assert.Equal(new[] { Cell(3, 5), Cell(4, 5) }.OrderBy(b => b.indexY), new[] { board.hintBlockA, board.hintBlockB }.OrderBy(b => b.indexY));
	}
}
