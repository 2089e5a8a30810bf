/*
 * These tests check how the stage select map reflects saved stars: locks, clear marks, star
 * sprites and frames in Normal and Difficult modes. They also cover paging between worlds of 100
 * stages and how StageModeManager.SaveStarData records a clear. The Map helper appends Normal
 * stars and sets the mode before loading StageSelect000.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	/// <summary>The map after a start whose save holds these Normal stars.</summary>
	static void Map(IEnumerable<int> stars, WorldManager.Mode mode = WorldManager.Mode.Normal)
	{
		Start();
		// Each appended entry counts as one cleared stage, holding that stage's stars.
		SaveData.instance.data.stageStars.AddRange(stars);
		WorldManager.worldMode = mode;
		Engine.Load("StageSelect000");
		Engine.Run(1);
	}

	static StageIcon Icon(string name)
	{
		return Named<StageIcon>(name);
	}

	[Fact]
	public void IconsShowLocksClearMarksAndStarsFromTheSave()
	{
		// With three stages cleared, 004 is the next open stage and 005 is locked.
		Map(new[] { 3, 1, 2 });

		StageIcon first = Icon("001");
		Assert.True(first.unlockFlag);
		Assert.False(first.lockIcon.activeSelf);
		// A cleared icon keeps its lockObject active, while the next open icon, 004, does not.
		Assert.True(first.lockObject.activeSelf);
		Assert.Equal(new[] { "star_1", "star_1", "star_1" }, new[] { first.star1.spriteName, first.star2.spriteName, first.star3.spriteName });
		Assert.Equal("star_1", Icon("002").star1.spriteName);
		// Stage 2 has one star, so only star1 is filled and star2 has an empty sprite name.
		Assert.Equal("", Icon("002").star2.spriteName);

		StageIcon next = Icon("004");
		Assert.True(next.unlockFlag);
		Assert.False(next.lockObject.activeSelf);
		Assert.NotNull(next.GetComponent<TouchMessage>());

		StageIcon locked = Icon("005");
		Assert.False(locked.unlockFlag);
		Assert.True(locked.lockIcon.activeSelf);
		Assert.False(locked.num1.gameObject.activeSelf);
		Assert.Null(locked.GetComponent<TouchMessage>());
		Assert.Equal("frame_6_1", locked.sprite.spriteName);
		// Locked icons use different frames, for example frame_6_1 for 005 and frame_6_8 for 020.
		Assert.Equal("frame_6_8", Icon("020").sprite.spriteName);
	}

	[Fact]
	public void DifficultFramesShowWhatIsCleared()
	{
		Start();
		SaveData.instance.stageStarsData.difficult.Add(2);
		WorldManager.worldMode = WorldManager.Mode.Difficult;
		Engine.Load("StageSelect000");
		Engine.Run(1);

		// With one Difficult clear saved, 001 uses the cleared frame, 002 the open one and 003 the
		// lock sprite. Only 5 stages exist, so 006 is hidden.
		Assert.Equal("frame_6_6", Icon("001").sprite.spriteName);
		Assert.Equal("frame_6_5", Icon("002").sprite.spriteName);
		Assert.Equal("frame_6_lock2", Icon("003").lockIcon.GetComponent<UISprite>().spriteName);
		Assert.False(Icon("006").gameObject.activeSelf);
		Assert.Equal(5, WorldManager.GetStageTotal());
	}

	[Fact]
	public void AFullWorldOpensTheNextWithItsLastIconsPastTheTotalHidden()
	{
		// 99 clears open icon 100, but NextWorld appears only after the 100th clear and a reload.
		Map(Enumerable.Repeat(3, 99));
		Assert.Equal(0, WorldManager.GetWorldNumber());
		Assert.False(Named<TouchMessage>("NextWorld").gameObject.activeSelf);
		Assert.True(Icon("100").unlockFlag);

		SaveData.instance.data.stageStars.Add(3);
		Engine.Load("StageSelect000");
		Engine.Run(1);
		Assert.True(Named<TouchMessage>("NextWorld").gameObject.activeSelf);
		Engine.Tap(GameObject.Find("NextWorld"));
		Engine.Run(2);
		Assert.Equal(1, WorldManager.GetWorldNumber());
		// World 1 shows icons 101 through 120, and no icon 121 exists.
		Assert.True(Icon("101").gameObject.activeSelf);
		Assert.True(Icon("120").gameObject.activeSelf);
		Assert.Null(Icon("121"));
		Assert.True(Named<TouchMessage>("PrevWorld").gameObject.activeSelf);
		Assert.False(Named<TouchMessage>("NextWorld").gameObject.activeSelf);

		Engine.Tap(GameObject.Find("PrevWorld"));
		Engine.Run(2);
		Assert.Equal(0, WorldManager.GetWorldNumber());
		Assert.True(Icon("100").gameObject.activeSelf);
		Assert.False(Named<TouchMessage>("PrevWorld").gameObject.activeSelf);
	}

	[Fact]
	public void AFirstClearAddsTheStageAndAReplayKeepsTheCount()
	{
		Start();
		SaveData.instance.data.stageStars.AddRange(new[] { 3, 2 });
		WorldManager.SetStageNumber(3);
		// A first clear of stage 3 appends its 2 stars. A replay of stage 1 with 1 star overwrites
		// the entry, so the list stays three long: {1,2,2}.
		StageModeManager.SaveStarData(3, 2);
		Assert.Equal(new[] { 3, 2, 2 }, SaveData.instance.data.stageStars);

		WorldManager.SetStageNumber(1);
		StageModeManager.SaveStarData(1, 1);
		Assert.Equal(new[] { 1, 2, 2 }, SaveData.instance.data.stageStars);
	}

	[Fact]
	public void AFirstDifficultClearGivesAContinueTicket()
	{
		Start();
		WorldManager.worldMode = WorldManager.Mode.Difficult;
		int tickets = SaveData.instance.data.continuePoint;
		WorldManager.SetStageNumber(1);
		// A first Difficult clear adds one continue ticket and records its stars only in the
		// difficult list.
		StageModeManager.SaveStarData(1, 3);
		Assert.Equal(tickets + 1, SaveData.instance.data.continuePoint);
		Assert.Equal(new[] { 3 }, SaveData.instance.stageStarsData.difficult);
		Assert.Empty(SaveData.instance.data.stageStars);
	}

	[Fact]
	public void OnlyTheEventGameSetsTheEndlessFlag()
	{
		Start();
		SceneManager2.instance.Load("EventGame");
		// Loading EventGame sets the flag, and loading StageSelect000 afterwards clears it.
		Assert.True(StageData.EndlessEventFlag);
		SceneManager2.instance.Load("StageSelect000");
		Assert.False(StageData.EndlessEventFlag);
	}
}
