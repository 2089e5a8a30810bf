/*
 * Exercises the stage map through GameTest's tap and frame helpers: items on the ready window
 * being locked, counted, selected and bought; the play lock and its timer; lives refilling over
 * time, including time while the game was closed; the stage-twenty reward; and dragging the map.
 * Item finds one part of an item entry under the ready window's draggable panel, and Drag feeds a
 * touch in nine steps, one frame each.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	static GameObject Item(string name, string part)
	{
		return Named<Transform>("ReadyWindow").FindChild("Panel/DraggablePanel/" + name + "/" + part).gameObject;
	}

	[Fact]
	public void AnItemIsLockedUntilItsStageThenItsCheckTogglesItIntoTheStage()
	{
		Map(3);
		Tap("004");
		// Before the item's stage is reached, the entry shows its lock and a blank title.
		Assert.True(Item("BombBlock", "Lock").activeSelf);
		Assert.Equal(" ", Item("BombBlock", "Title").GetComponent<UILabel>().text);

		Tap("ReadyWindow/Close");
		SaveData.instance.data.bombPoint = 2;
		// One more stars entry and a reload put stage 5 within reach, where the bomb is unlocked
		// and its title shows the held count, x2.
		SaveData.instance.data.stageStars.Add(3);
		Engine.Load("StageSelect000");
		Engine.Run(2);
		StageSelectManager manager = (StageSelectManager)Object.FindObjectOfType(typeof(StageSelectManager));
		Tap("005");
		Assert.False(Item("BombBlock", "Lock").activeSelf);
		Assert.Equal("x2", Item("BombBlock", "Title").GetComponent<UILabel>().text);
		Tap("BombBlock");
		Assert.True(Item("BombBlock", "Check").activeSelf);
		// Checking an item adds its type to startCreateBlocks, and unchecking it removes the type
		// again, leaving the list empty.
		Assert.Equal(new[] { BlockManager.Type.Bomb }, BlockManager.startCreateBlocks);
		Tap("BombBlock");
		Assert.False(Item("BombBlock", "Check").activeSelf);
		Assert.Empty(BlockManager.startCreateBlocks);

		SaveData.instance.data.bombPoint = 0;
		Tap("BombBlock");
		// With none held, a tap opens the ExchangeWindow on top of the ready window, which stays
		// open.
		Assert.True(manager.readyWindow.openFlag);
		Assert.NotNull(Example.Host.Find("ExchangeWindow"));
	}

	[Fact]
	public void ABoughtItemShowsAtOnceAndACarriedOneIsSpent()
	{
		Map(10);
		SaveData.instance.data.bombPoint = 0;
		SaveData.instance.data.diamondPoint = 100;
		Tap("011");
		Tap("BombBlock");
		// Buying with 100 diamonds raises the held bombs from 0 to 3, and the title updates at
		// once.
		Tap("ExchangeWindow/Yes");
		Assert.Equal("x3", Item("BombBlock", "Title").GetComponent<UILabel>().text);

		Tap("BombBlock");
		Tap("ReadyWindow/Play");
		Engine.Run(120);
		Assert.Equal("Stage", Engine.Scene);
		// Playing with the bomb checked spends one of them, 3 to 2, and places a Bomb block on the
		// new board.
		Assert.Equal(2, SaveData.instance.data.bombPoint);
		BlockManager board = (BlockManager)Object.FindObjectOfType(typeof(BlockManager));
		Assert.Contains(board.blocks.Cast<Block>(), block => block.type == (int)BlockManager.Type.Bomb);
	}

	[Fact]
	public void ThePlayLockTimerLiftsItsLockOnceWhenItRunsOut()
	{
		Map(35, 2);
		Tap("036");
		Engine.Load("StageSelect000");
		Engine.Run(2);
		Tap("036");
		// A timer of one second is forced so that the 120 frames run it out.
		SaveData.instance.data.playLockTimer = 1;
		Engine.Run(120);
		StageSelectManager manager = (StageSelectManager)Object.FindObjectOfType(typeof(StageSelectManager));
		Assert.False(manager.playLock.activeSelf);
		Assert.Equal(60, SaveData.instance.data.playLockStage);
		// Running out lifts the lock, moves playLockStage to 60 and leaves the timer at -1, after
		// which Play starts the stage.
		Assert.Equal(-1f, SaveData.instance.data.playLockTimer);
		Tap("ReadyWindow/Play");
		Engine.Run(60);
		Assert.Equal("Stage", Engine.Scene);
	}

	[Fact]
	public void ThePlayLockIsLiftedByStarsAndOtherwiseStopsPlay()
	{
		StageSelectManager manager = Map(35, 2);
		Tap("036");
		Assert.True(manager.playLock.activeSelf);
		Tap("Play");
		Engine.Run(60);
		Assert.Equal("StageSelect000", Engine.Scene);
		// Play under the lock leaves the scene on the map and starts the timer. 86400 is a day in
		// seconds, and the range allows for the frames run since.
		Assert.InRange(SaveData.instance.data.playLockTimer, 86398f, 86400f);

		Engine.Load("ModeSelect");
		Engine.Run(1);
		// Three stars on each of the first 35 stages lift the lock without any timer.
		for (int i = 0; i < 35; i++) SaveData.instance.data.stageStars[i] = 3;
		Engine.Load("StageSelect000");
		Engine.Run(2);
		Tap("036");
		Assert.False(Object.FindObjectOfType(typeof(StageSelectManager)) == null);
		Assert.False(((StageSelectManager)Object.FindObjectOfType(typeof(StageSelectManager))).playLock.activeSelf);
		Assert.Equal(60, SaveData.instance.data.playLockStage);
		Tap("Play");
		Engine.Run(60);
		Assert.Equal("Stage", Engine.Scene);
	}

	[Fact]
	public void ALifeComesBackAfterItsTimeAlsoWhileTheGameIsClosed()
	{
		StageSelectManager manager = Map(1);
		SaveData.instance.data.chancePoint = 3;
		SaveData.instance.data.addChanceTimer = 5;
		Engine.Run(6 * 60);
		Assert.Equal(4, SaveData.instance.data.chancePoint);
		// After the refill a new countdown starts, so one second later the label reads 19:5
		// followed by a digit.
		Assert.StartsWith("19:5", manager.timerLabel.text);

		SaveData.instance.data.chancePoint = 2;
		Engine.Quit();
		// As if the game had been closed for 2500 seconds since it saved.
		long closed = System.DateTime.Now.AddSeconds(-2500).Ticks;
		// logoutTime is kept as DateTime ticks in text. Reset and Start then load it as a fresh
		// launch, which must add two lives for the 2500 seconds, taking the count from 2 to 4.
		SaveData.instance.oRMAccess.UpdateDataStr((int)SaveData.tbl_data_str_index.logoutTime, closed.ToString());
		Reset();
		Start();
		Assert.Equal(4, SaveData.instance.data.chancePoint);
	}

	[Fact]
	public void ReachingStageTwentyGivesTheRainbowReward()
	{
		Map(19);
		int rainbows = SaveData.instance.data.rainbowPoint;
		Engine.Load("ModeSelect");
		Engine.Run(1);
		WorldManager.SetStageNumber(20);
		StageSelectManager.SetNextStageMotion();
		Engine.Load("StageSelect000");
		// Four seconds of frames let the map play its next-stage motion before the reward and the
		// windows are checked.
		Engine.Run(4 * 60);

		Assert.Equal(rainbows + 1, SaveData.instance.data.rainbowPoint);
		StageSelectManager manager = (StageSelectManager)Object.FindObjectOfType(typeof(StageSelectManager));
		Assert.True(manager.unlockWindow.openFlag);
		Assert.Equal("RainbowBlock", manager.unlockWindow.transform.FindChild("UnlockItemName").GetComponent<UILabel>().text);
		Assert.True(manager.readyWindow.openFlag);
	}

	[Fact]
	public void TheMapDragsWithinItsBoundsAndHoldsStillUnderAWindow()
	{
		Map(1);
		TouchMove map = (TouchMove)Object.FindObjectOfType(typeof(TouchMove));
		Drag(new Vector3(240, 400, 0), new Vector3(240, 300, 0));
		// A 100-pixel drag up the screen moves the map 100 down. The checks compare to one decimal
		// place.
		Assert.Equal(-100f, map.move.transform.localPosition.y, 1);
		Drag(new Vector3(240, 400, 0), new Vector3(240, -2000, 0));
		// A drag of 2400 pixels is held at -800, the map's lower bound.
		Assert.Equal(-800f, map.move.transform.localPosition.y, 1);

		Tap("Shop");
		Drag(new Vector3(240, 0, 0), new Vector3(240, 400, 0));
		// While the Shop window is open, a drag leaves the map where it was.
		Assert.Equal(-800f, map.move.transform.localPosition.y, 1);
		Assert.Equal("x1", Named<UILabel>("shopHammerText").text);
	}

	static void Drag(Vector3 from, Vector3 to)
	{
		// There are nine samples, i from 0 to 8: Began at the start, Ended at the end and Moved
		// between, each at i/8 of the way. A drag from 400 to 300 therefore steps 12.5 pixels a
		// frame.
		for (int i = 0; i <= 8; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == 8 ? TouchPhase.Ended : TouchPhase.Moved;
			Engine.SetTouches(new Touch { phase = phase, position = from + (to - from) * (i / 8f) });
			Engine.Run(1);
		}
	}
}
