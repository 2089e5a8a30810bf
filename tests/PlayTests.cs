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
		Engine.Run(240);

		Assert.True(stage.resultFlag);
		Assert.Equal(13, SaveData.instance.data.stageStars.Count);
		Assert.Equal(3, SaveData.instance.data.stageStars[12]);
		Assert.Equal(14, WorldManager.GetStageNumber());
		Assert.Equal(lives, SaveData.instance.data.chancePoint);
		Assert.True(stage.resultWindow.retryButton.nextSceneSame);
		Assert.NotNull(Shown("Stars/Star_3"));

		Tap("Retry");
		Assert.Equal("Stage", Engine.Scene);
		Restart();
		Assert.Equal(13, SaveData.instance.data.stageStars.Count);
	}

	[Fact]
	public void OutOfMovesAContinueTicketGivesFiveMoves()
	{
		Board();
		stage.restTouch = 1;
		PlantedSwap();
		Engine.Run(120);
		Assert.True(stage.continueWindow.openFlag);

		int tickets = SaveData.instance.data.continuePoint;
		Tap("Continue");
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
		Assert.True(stage.diamondShopWindow.openFlag);
		Assert.Equal(0, stage.restTouch);

		Tap("GiveUp");
		Engine.Run(120);
		Assert.True(stage.gameoverFlag);
		Assert.True(stage.resultWindow.gameObject.activeSelf);
		Assert.Equal(1, SaveData.instance.data.stageGameOverTotal);
	}

	[Fact]
	public void TheHammerClearsTheTappedBlockAndIsSpent()
	{
		Board();
		SaveData.instance.data.hammerPoint = 2;
		Block above = Cell(3, 4);
		Tap("Hammer");
		Vector3 point = board.eyeCamera.WorldToScreenPoint(Cell(4, 4).transform.position);
		Engine.SetMouse(point, true, false);
		Engine.Run(1);
		Engine.SetMouse(point, false, true);
		Engine.Run(1);
		Engine.Run(180);
		Settle();

		Assert.Equal(1, SaveData.instance.data.hammerPoint);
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
		Assert.NotNull(Shown("TalkEvent/Talk(Clone)/OK"));
		Assert.False(((BlockManager)Object.FindObjectOfType(typeof(BlockManager))).enabled);

		SaveData.instance.data.stageStars.Add(3);
		Engine.Load("Stage");
		Engine.Run(2);
		Assert.Null(Shown("TalkEvent"));
		Assert.True(((BlockManager)Object.FindObjectOfType(typeof(BlockManager))).enabled);
	}

	[Fact]
	public void TheEventGameKeepsTheBetterScore()
	{
		Board("EventGame", stars: 12);
		stage.score.currentValue = 2000;
		PlantedSwap();
		Engine.Run(240);
		int best = SaveData.instance.data.endressScore;
		Assert.True(best > 2000);
		Assert.True(stage.newRecordWindow.openFlag);

		EventWindow.SaveUserEventData(100);
		Assert.Equal(best, SaveData.instance.data.endressScore);
	}
}
