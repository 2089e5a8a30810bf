using Example;
using StandIn;
using UnityEngine;
using Xunit;

public class StarManagerTests : GameTest
{
	StarManager manager;

	void Build()
	{
		LoadScene(() =>
		{
			Scenes.MainObject();
			GameObject root = new GameObject("Result");
			manager = root.AddComponent<StarManager>();
			manager.starBase = Star("StarBase", root);
			manager.newStarBase = Star("NewStarBase", root);
			manager.starFrame = Child("StarFrame", root);
			manager.starFrameBase = Child("StarFrameBase", root).AddComponent<UISprite>();
		});
	}

	StarBase Star(string name, GameObject root)
	{
		StarBase star = Child(name, root).AddComponent<StarBase>();
		star.starManager = manager;
		return star;
	}

	static bool Shown(string name)
	{
		return Named<StarBase>(name).gameObject.activeSelf;
	}

	[Fact]
	public void EarnedStarsAppearOneASecond()
	{
		Build();
		manager.InitStar(3, 1);

		Engine.Run(50);
		Assert.False(Shown("Star_1"));
		Engine.Run(20);
		Assert.True(Shown("Star_1"));
		Assert.False(Shown("Star_2"));
		Engine.Run(60);
		Assert.True(Shown("Star_2"));
		Assert.False(Shown("Star_3"));
		Engine.Run(60);
		Assert.True(Shown("Star_3"));
	}

	[Fact]
	public void StarsAboveThePreviousBestAreMarkedNew()
	{
		Build();
		manager.InitStar(3, 1);

		Assert.False(Named<StarBase>("NewStar_1").newStar);
		Assert.True(Named<StarBase>("NewStar_2").newStar);
		Assert.True(Named<StarBase>("NewStar_3").newStar);
		Assert.Equal(Color.cyan, Named<StarBase>("NewStar_3").star.color);
		Assert.True(manager.newStarFlag);
	}

	[Fact]
	public void AGameOverShowsTheFrameButNoStar()
	{
		Build();
		manager.InitStar(0, 0);

		Engine.Run(130);
		Assert.False(Shown("Star_1"));
		Assert.False(manager.newStarFlag);
		Assert.True(manager.starFrame.activeSelf);
	}
}
