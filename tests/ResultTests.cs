/*
 * Checks the result's stars: which earned stars count as new against the saved best, and the order
 * and timing in which they light.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ResultTests : StageTest
{
	static bool Lit(string name)
	{
		return Named<StarBase>(name).gameObject.activeSelf;
	}

	[Fact]
	public void EarnedStarsAppearOneASecondAndThoseAboveThePreviousBestAreNew()
	{
		Board(stars: 13);
		SaveData.instance.data.stageStars[12] = 1;
		stage.score.currentValue = 2000;
		PlantedSwap();
		// The stars count their seconds once the result's window is shown.
		Assert.True(Engine.RunUntil(() => stage.resultWindow.window.gameObject.activeSelf, 600));

		Assert.False(Named<StarBase>("NewStar_1").newStar);
		Assert.True(Named<StarBase>("NewStar_2").newStar);
		Assert.True(Named<StarBase>("NewStar_3").newStar);
		Assert.Equal(Color.cyan, Named<StarBase>("NewStar_3").star.color);
		Assert.True(stage.starManager.newStarFlag);

		// Against a best of 1, stars 2 and 3 are new. Star_1 lights between frames 50 and 70, and
		// each later star about 60 frames after the one before.
		Engine.Run(50);
		Assert.False(Lit("Star_1"));
		Engine.Run(20);
		Assert.True(Lit("Star_1"));
		Assert.False(Lit("Star_2"));
		Engine.Run(60);
		Assert.True(Lit("Star_2"));
		Assert.False(Lit("Star_3"));
		Engine.Run(60);
		Assert.True(Lit("Star_3"));
	}
}
