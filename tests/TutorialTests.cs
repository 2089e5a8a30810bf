/*
 * These tests play the first stages with their tutorials and check the guided swaps. FirstPlay
 * builds a save in which every earlier stage is cleared, loads the Stage scene, and taps OK until
 * no talk remains. It then caches the board and the tutorial, which TakingTouch and GuidedSwap
 * depend on, so it has to run first. During guidance only the hinted pair takes touch; afterwards
 * the whole 81-block board does.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TutorialTests : StageTest
{
	Tutorial tutorial;

	/// <summary>A stage played the first time (after the talk, if it has one).</summary>
	void FirstPlay(int stage)
	{
		Start();
		// For stage 4 this adds three 3-star entries, which makes stage 4 the next uncleared
		// stage.
		for (int i = 1; i < stage; i++) SaveData.instance.data.stageStars.Add(3);
		Engine.Seed(stage);
		WorldManager.SetStageNumber(stage);
		Engine.Load("Stage");
		Engine.Run(2);
		// The OK button is looked up again after each tap because the next talk replaces the
		// clone.
		for (GameObject ok = Shown("TalkEvent/Talk(Clone)/OK"); ok != null; ok = Shown("TalkEvent/Talk(Clone)/OK"))
		{
			Engine.Tap(ok);
			Engine.Run(2);
		}
		Engine.Run(2);
		board = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));
		tutorial = (Tutorial)UnityEngine.Object.FindObjectOfType(typeof(Tutorial));
	}

	Block[] TakingTouch()
	{
		// Cast flattens the two-dimensional blocks array, and catchForgive marks the blocks that
		// accept touch.
		return board.blocks.Cast<Block>().Where(block => block.catchForgive).ToArray();
	}

	/// <summary>The guided swap: the hinted pair, the only blocks that take touch.</summary>
	void GuidedSwap()
	{
		Block[] pair = { board.hintBlockA, board.hintBlockB };
		// Both sides are sorted by name, so the comparison ignores the order of the pair.
		Assert.Equal(pair.OrderBy(b => b.name), TakingTouch().OrderBy(b => b.name));
		Swap(pair[0].indexY, pair[0].indexX, pair[1].indexY, pair[1].indexX);
		Settle();
	}

	[Fact]
	public void StageOneGuidesThreeInARowThenAsksForScore()
	{
		Environment.SetEnvironmentVariable("GAME_COUNTRY", "JP");
		FirstPlay(1);
		Assert.Equal("色を3つそろえよう！", tutorial.messageWindow.text);
		Assert.Same(board.blocks[4, 5], board.hintBlockA);
		Block moved = board.hintBlockA;

		GuidedSwap();
		// The first guided swap releases three blocks of color 0, and the moved block no longer
		// sits at [5,5].
		Assert.Equal(3, board.colorReleaseCounts[0]);
		Assert.NotSame(moved, board.blocks[5, 5]);
		Assert.True(tutorial.messageWindow.openFlag);
		Assert.Equal("スコアを稼ごう！", tutorial.messageWindow.text);
		Assert.Equal(81, TakingTouch().Length);
	}

	[Fact]
	public void StageFourMakesABombThenSetsItOffAndFreesTheBoard()
	{
		FirstPlay(4);
		Assert.False(tutorial.stageModeManager.hammerObject.activeSelf);
		GuidedSwap();
		// The first swap at stage 4 leaves a bomb at [5,4], and that bomb becomes the next hint.
		Assert.Equal((int)BlockManager.Type.Bomb, board.blocks[5, 4].type);
		Assert.Same(board.blocks[5, 4], board.hintBlockA);

		int released = board.releaseTotal;
		GuidedSwap();
		// Setting off the bomb releases at least 9 blocks and then frees the whole board.
		Assert.True(board.releaseTotal - released >= 9);
		Assert.Equal(81, TakingTouch().Length);
		Assert.Equal(5f, board.hintTime);
	}

	[Fact]
	public void TheTutorialIsReportedAtTheClear()
	{
		using (TestServer server = new TestServer())
		{
			FirstPlay(1);
			GuidedSwap();
			// The score is raised to 400, and the test waits up to 600 frames for the hint mark.
			// Swapping the hinted pair then ends the stage.
			tutorial.stageModeManager.score.currentValue = 400;
			Assert.True(Engine.RunUntil(() => board.hintMark.gameObject.activeSelf, 600));
			Swap(board.hintBlockA.indexY, board.hintBlockA.indexX, board.hintBlockB.indexY, board.hintBlockB.indexX);
			Settle();

			Assert.True(tutorial.stageModeManager.resultFlag);
			// The clear is expected to send a history/insertUserAction row whose action_category
			// is "1".
			Assert.True(WaitFor(() => server.server.Rows("history/insertUserAction").Exists(row => row["action_category"] == "1")));
		}
	}

	[Fact]
	public void AClearedStagesTutorialDoesNotStartAgain()
	{
		Start();
		// A single 3-star entry marks stage 1 as cleared, so no message and no hint appear.
		SaveData.instance.data.stageStars.Add(3);
		WorldManager.SetStageNumber(1);
		Engine.Load("Stage");
		Engine.Run(3);
		tutorial = (Tutorial)UnityEngine.Object.FindObjectOfType(typeof(Tutorial));
		board = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));

		Assert.False(tutorial.messageWindow.openFlag);
		Assert.Equal(81, TakingTouch().Length);
		Assert.Null(board.hintBlockA);
	}
}
