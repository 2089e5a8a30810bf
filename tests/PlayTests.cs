/*
 * Plays whole stages through StageTest's helpers and checks what follows: stars saved and the next
 * stage set after a clear, a carried item used up, leaving from the menu, missions that block a
 * clear, boss stages, continues, the hammer, first-visit talks and the event game. Most tests
 * preset the score, plant a move with PlantedSwap, then run frames until the result or a window is
 * up.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class PlayTests : StageTest
{
	[Fact]
	public void AClearSavesTheStarsAndSetsUpTheNextStage()
	{
		Board(stars: 12);
		int lives = SaveData.instance.data.chancePoint;
		stage.score.currentValue = 2000;
		PlantedSwap();
		Engine.Run(300);

		Assert.True(stage.resultFlag);
		// Twelve entries grow to thirteen: the new one, at index 12, holds 3 stars. The stage
		// number moves to 14 and no life is taken.
		Assert.Equal(13, SaveData.instance.data.stageStars.Count);
		Assert.Equal(3, SaveData.instance.data.stageStars[12]);
		Assert.Equal(14, WorldManager.GetStageNumber());
		Assert.Equal(lives, SaveData.instance.data.chancePoint);
		Assert.True(stage.resultWindow.retryButton.nextSceneSame);
		Assert.NotNull(Shown("Stars/Star_3"));

		// A first clear goes on through the map (seen before), which opens the next stage.
		StageSelectManager.firstFlag = false;
		// With firstFlag cleared, Retry after a first clear goes to the map instead of replaying,
		// and four seconds later the map opens the ready window for stage 14.
		Tap("Retry");
		Assert.Equal("StageSelect000", Engine.Scene);
		Engine.Run(4 * 60);
		Assert.True(((StageSelectManager)Object.FindObjectOfType(typeof(StageSelectManager))).readyWindow.openFlag);
		Assert.Equal(14, WorldManager.GetStageNumber());
		Restart();
		// A restart still shows thirteen entries, so the clear was saved.
		Assert.Equal(13, SaveData.instance.data.stageStars.Count);
	}

	[Fact]
	public void ACarriedItemNoLongerHeldLeavesTheNextStageLoadedFromTheResult()
	{
		Map(34);
		SaveData.instance.data.bombPoint = 1;
		Tap("011");
		Tap("BombBlock");
		Tap("ReadyWindow/Play");
		Engine.Run(120);
		// Starting the stage with the single bomb checked spends it, leaving 0.
		Assert.Equal(0, SaveData.instance.data.bombPoint);
		Paint();
		stage.score.currentValue = 2000;
		PlantedSwap();
		Engine.Run(300);

		Tap("Retry");
		Engine.Run(60);
		// Retry after the clear loads stage 12. It gets no bomb, since none is held and
		// startCreateBlocks is empty.
		Assert.Equal(12, StageData.stageNumber);
		board = (BlockManager)Object.FindObjectOfType(typeof(BlockManager));
		Assert.DoesNotContain(board.blocks.Cast<Block>(), block => block.type == (int)BlockManager.Type.Bomb);
		Assert.Equal(0, SaveData.instance.data.bombPoint);
		Assert.Empty(BlockManager.startCreateBlocks);
	}

	[Fact]
	public void LeavingFromTheMenuReachesTheMapAtNormalSpeed()
	{
		Board();
		Tap("Menu");
		// The menu pauses play with a timeScale of 0, and leaving to the map sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Tap("MenuWindow/Map");
		Assert.Equal("StageSelect000", Engine.Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData(2, "plateIcon")]
	[InlineData(7, "clearBlockA")]
	[InlineData(15, "enemyIcon")]
	public void AStageClearsOnlyOnceEveryMissionOfItsTableIsMet(int number, string mission)
	{
		Board(stars: number, number: number);
		Assert.NotNull(Shown("Stage/" + mission));
		Assert.Null(Shown("Stage/clearBlockB"));
		// Even a score of 100000 and a forced CheckClear leave the stage unfinished while the
		// table's other missions are unmet.
		stage.score.currentValue = 100000;
		Engine.Run(2);
		stage.gameObject.SendMessage("CheckClear");
		Engine.Run(2);
		Assert.False(stage.resultFlag);
	}

	[Fact]
	public void ABossStageShowsItsGaugeAndItsFirstClearGivesAnEgg()
	{
		Board(stars: 19, number: 20);
		// Stage 20 shows a single boss gauge. Its first clear opens the item window, and OK adds
		// one diamond.
		Assert.Single(board.bossGauges);
		int eggs = SaveData.instance.data.diamondPoint;
		stage.score.currentValue = 2000;
		PlantedSwap();
		Engine.Run(240);
		Assert.True(stage.itemGetWindow.openFlag);
		Tap("ItemGetWindow/OK");
		Assert.Equal(eggs + 1, SaveData.instance.data.diamondPoint);
	}

	[Fact]
	public void OutOfMovesAContinueTicketGivesFiveMoves()
	{
		Board();
		// With one move left, the planted swap uses it up and the continue window opens.
		stage.restTouch = 1;
		PlantedSwap();
		Engine.Run(120);
		Assert.True(stage.continueWindow.openFlag);

		int tickets = SaveData.instance.data.continuePoint;
		Tap("Continue");
		// A ticket spends one continuePoint and resets the moves to 5, closing the window without
		// a result.
		Assert.Equal(5, stage.restTouch);
		Assert.Equal(tickets - 1, SaveData.instance.data.continuePoint);
		Assert.False(stage.continueWindow.openFlag);
		Assert.False(stage.resultFlag);
	}

	[Fact]
	public void ContinuingWithNothingOpensTheDiamondShopAndGivingUpEndsTheGame()
	{
		Board();
		SaveData.instance.data.continuePoint = 0;
		stage.restTouch = 1;
		PlantedSwap();
		Engine.Run(120);

		Tap("Continue");
		// With no tickets, Continue opens the diamond shop and the moves stay at 0.
		Assert.True(stage.diamondShopWindow.openFlag);
		Assert.Equal(0, stage.restTouch);

		// Giving up ends the game, shows the result and counts one game over.
		Tap("GiveUp");
		Engine.Run(120);
		Assert.True(stage.gameoverFlag);
		Assert.True(stage.resultWindow.gameObject.activeSelf);
		Assert.Equal(1, SaveData.instance.data.stageGameOverTotal);
		// The result shows the stars' frame and no star.
		Engine.Run(130);
		Assert.True(stage.starManager.starFrame.activeSelf);
		Assert.False(Named<StarBase>("Star_1").gameObject.activeSelf);
	}

	[Fact]
	public void TheHammerClearsTheTappedBlockAndIsSpent()
	{
		Board();
		SaveData.instance.data.hammerPoint = 2;
		Block above = Cell(3, 4);
		Tap("Hammer");
		Vector3 point = board.eyeCamera.WorldToScreenPoint(Cell(4, 4).transform.position);
		// A press in one frame and a release in the next, at the screen point of cell (4, 4), uses
		// the hammer on that cell.
		Engine.SetMouse(point, true, false);
		Engine.Run(1);
		Engine.SetMouse(point, false, true);
		Engine.Run(1);
		Engine.Run(180);
		Settle();

		Assert.Equal(1, SaveData.instance.data.hammerPoint);
		// The block above the cleared cell falls into it, one hammer is spent (2 to 1), and the
		// board is no longer stopped.
		Assert.Same(above, Cell(4, 4));
		Assert.False(board.stopFlag);
	}

	[Fact]
	public void WithoutAHammerItsPurchasePausesPlayUntilClosed()
	{
		Board();
		SaveData.instance.data.hammerPoint = 0;
		Tap("Hammer");
		Assert.True(Shown("ExchangeWindow") != null);
		// The exchange window pauses play with a timeScale of 0. No restores 1 and leaves the
		// board running.
		Assert.Equal(0f, Time.timeScale);

		Tap("ExchangeWindow/No");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(board.stopFlag);
	}

	[Fact]
	public void ATalkPlaysOnAFirstVisitOnly()
	{
		Start();
		SaveData.instance.data.stageStars.AddRange(new[] { 3, 3, 3, 3 });
		WorldManager.SetStageNumber(5);
		Engine.Load("Stage");
		Engine.Run(2);
		// Four entries before stage 5 make this its first visit, so the talk shows and the board
		// stays disabled.
		Assert.NotNull(Shown("TalkEvent/Talk(Clone)/OK"));
		Assert.False(((BlockManager)Object.FindObjectOfType(typeof(BlockManager))).enabled);

		SaveData.instance.data.stageStars.Add(3);
		Engine.Load("Stage");
		Engine.Run(2);
		// A fifth entry marks stage 5 as played, so the next load shows no talk and the board is
		// enabled.
		Assert.Null(Shown("TalkEvent"));
		Assert.True(((BlockManager)Object.FindObjectOfType(typeof(BlockManager))).enabled);
	}

	[Fact]
	public void TheEventGameKeepsTheBetterScoreAndNoStageProgress()
	{
		Board("EventGame", stars: 12);
		stage.score.currentValue = 2000;
		PlantedSwap();
		Engine.Run(240);
		int best = SaveData.instance.data.endressScore;
		// The event game stores its score in endressScore when it beats the old best, and it opens
		// the new-record window.
		Assert.True(best > 2000);
		Assert.True(stage.newRecordWindow.openFlag);

		EventWindow.SaveUserEventData(100);
		// A lower score of 100 leaves the best in place. stageStars keeps its 12 entries, and
		// Retry goes back to the map.
		Assert.Equal(best, SaveData.instance.data.endressScore);
		Assert.Equal(12, SaveData.instance.data.stageStars.Count);
		Tap("Retry");
		Assert.Equal("StageSelect000", Engine.Scene);
	}
}
