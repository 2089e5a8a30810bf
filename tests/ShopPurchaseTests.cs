/*
 * These tests drive the shop and the egg store by tapping on a map scene and then read the counts
 * back from the live save. Each test starts with Map(). Purchases with eggs are checked against
 * the price and add count that BuyDiamondButton.itemList lists for each item type.
 * BuyButton.GetItem is called directly to check how each category is credited. Store purchases
 * only credit anything once the matching billing controller's Paid flag is set.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class ShopPurchaseTests : GameTest
{
	/// <summary>
	/// This property reads SaveData.instance.data on every access and never caches it, so values a
	/// test writes are the same ones the shop code reads.
	/// </summary>
	static SaveData.Data data
	{
		get { return SaveData.instance.data; }
	}

	/// <summary>The shop's Buy button of the row whose title is given.</summary>
	static void BuyRow(string title)
	{
		Tap("Shop");
		// The shop needs two frames to build its rows before the path "title/Buy" can be found.
		Engine.Run(2);
		Tap(title + "/Buy");
	}

	[Fact]
	public void EnoughEggsBuyTheRowsItemAndTooFewOpenTheEggShop()
	{
		Map();
		// With 20 eggs, the broom x3 row priced at 15 (its label shows "x15") leaves 5 after one
		// purchase. A second try with only 5 left changes nothing and opens the egg shop instead.
		data.diamondPoint = 20;
		int hammers = data.hammerPoint;
		BuyRow("broom x3");
		Assert.Equal("x15", Named<UILabel>("diamondText").text);
		Tap("Yes");
		Assert.Equal(hammers + 3, data.hammerPoint);
		Assert.Equal(5, data.diamondPoint);
		Assert.True(Named<MessageWindow>("BuySuccessWindow").openFlag);
		Assert.Equal("Success!", Named<MessageWindow>("BuySuccessWindow").text);

		Tap("broom x3/Buy");
		Tap("Yes");
		Assert.Equal(hammers + 3, data.hammerPoint);
		Assert.Equal(5, data.diamondPoint);
		Assert.True(Named<MessageWindow>("DiamondShopWindow").openFlag);
	}

	[Fact]
	public void EachExchangedItemAddsToItsOwnCount()
	{
		Map();
		Tap("Shop");
		Engine.Run(2);
		ShopItem row = Named<ShopItem>("broom x3");
		Dictionary<BuyDiamondButton.ItemType, Func<int>> counts = new Dictionary<BuyDiamondButton.ItemType, Func<int>>
		{
			{ BuyDiamondButton.ItemType.ContinueTicket, () => data.continuePoint }, { BuyDiamondButton.ItemType.LifeUp, () => data.chancePoint },
			{ BuyDiamondButton.ItemType.Hammer, () => data.hammerPoint }, { BuyDiamondButton.ItemType.Rainbow, () => data.rainbowPoint },
			{ BuyDiamondButton.ItemType.LifeLimitPlus, () => data.addChance }, { BuyDiamondButton.ItemType.Slow, () => data.slowPoint },
			{ BuyDiamondButton.ItemType.Bomb, () => data.bombPoint }, { BuyDiamondButton.ItemType.Cross, () => data.crossPoint },
			{ BuyDiamondButton.ItemType.StagePlayUnlock, () => data.playLockStage }, { BuyDiamondButton.ItemType.CatCapacity2, () => data.catCapacityCurrent },
		};
		foreach (KeyValuePair<BuyDiamondButton.ItemType, Func<int>> item in counts)
		{
			// The balance is reset to 1000 on every pass, so each item is affordable and the
			// expected balance is simply 1000 minus its price.
			data.diamondPoint = 1000;
			int before = item.Value();
			// One row's button is reused for every item type, and its buy window is opened
			// directly rather than by tapping.
			BuyDiamondButton button = row.buyDiamondButton;
			button.itemType = item.Key;
			button.OpenBuyWindow();
			Engine.Run(1);
			Tap("Yes");
			// StagePlayUnlock is expected to add 25, not the addNum from its list entry.
			int added = item.Key == BuyDiamondButton.ItemType.StagePlayUnlock ? 25 : BuyDiamondButton.itemList[(int)item.Key].addNum;
			Assert.True(before + added == item.Value(), item.Key + " went from " + before + " to " + item.Value());
			Assert.Equal(1000 - BuyDiamondButton.itemList[(int)item.Key].itemPrice, data.diamondPoint);
		}
	}

	[Fact]
	public void GetItemAddsEachCategoryToItsOwnCountAndUnlocksStages()
	{
		Map();
		Dictionary<BuyButton.Category, Func<int>> counts = new Dictionary<BuyButton.Category, Func<int>>
		{
			{ BuyButton.Category.ContinueTicket, () => data.continuePoint }, { BuyButton.Category.LifeUp, () => data.chancePoint },
			{ BuyButton.Category.Hammer, () => data.hammerPoint }, { BuyButton.Category.Rainbow, () => data.rainbowPoint },
			{ BuyButton.Category.LifeLimitPlus, () => data.addChance }, { BuyButton.Category.Bomb, () => data.bombPoint },
			{ BuyButton.Category.Cross, () => data.crossPoint }, { BuyButton.Category.Diamond_1, () => data.diamondPoint },
		};
		foreach (KeyValuePair<BuyButton.Category, Func<int>> category in counts)
		{
			int before = category.Value();
			// Every category, including Diamond_1, is expected to add exactly the third argument
			// (2) to its own count.
			BuyButton.GetItem(category.Key, 0, 2);
			Assert.True(before + 2 == category.Value(), category.Key + " went from " + before + " to " + category.Value());
		}

		// A StageUnlock with these arguments is expected to leave three one-star entries, and
		// after two frames icon 004 shows as unlocked.
		BuyButton.GetItem(BuyButton.Category.StageUnlock, 1, 3);
		Assert.Equal(new[] { 1, 1, 1 }, data.stageStars);
		Engine.Run(2);
		Assert.True(Named<StageIcon>("004").unlockFlag);
	}

	[Fact]
	public void AnUnpaidPurchaseCreditsNothingAndAPaidOneCreditsItsEggs()
	{
		Map();
		Tap("Eggs");
		Tap("Egg10");
		Tap("Buy");
		// An unpaid purchase leaves the eggs at 0, hides the activity indicator and leaves
		// BuyWindow closed.
		Assert.Equal(0, data.diamondPoint);
		Assert.False(Engine.ActivityIndicator);
		Assert.False(Named<MessageWindow>("BuyWindow").openFlag);

		ObveZa.Android.Billing.BillingManager.Paid = true;
		Tap("Egg10");
		Tap("Buy");
		Assert.Equal(10, data.diamondPoint);
		Assert.False(Engine.ActivityIndicator);

		int lives = data.chancePoint;
		Tap("StoreLives");
		Assert.Equal(lives, data.chancePoint);
		// Lives are bought through a separate billing controller, so they stay unchanged until
		// that controller's Paid flag is also set. Then they rise by 5.
		Cross.Android.BillingController.Paid = true;
		Tap("StoreLives");
		Assert.Equal(lives + 5, data.chancePoint);
	}

	[Fact]
	public void EggPricesFollowTheCountry()
	{
		// The country variable is set before Map(), so the egg price label shows yen.
		Environment.SetEnvironmentVariable("GAME_COUNTRY", "JP");
		Map();
		Tap("Eggs");
		Assert.Equal("￥100", Named<UILabel>("velue1").text);
	}
}
