/*
 * These tests open the shop and check how it is laid out from inactive templates. Rows sit at
 * fixed local positions, and the bomb row shows its own sprite and egg price. Only items that are
 * owned appear as active tiles, each showing its count.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void RowsAndOwnedItemsAreLaidOutFromTheTemplates()
	{
		Map();
		SaveData.instance.data.bombPoint = 4;
		Tap("Shop");

		ShopItem rowTemplate = Named<ShopItem>("ShopRow");
		Assert.False(rowTemplate.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 300, 0), Named<ShopItem>("MovePlus").transform.localPosition);
		Assert.Equal(new Vector3(0, 206, 0), Named<ShopItem>("LifePoint x5").transform.localPosition);
		ShopItem bombRow = Named<ShopItem>("BombBlock x3");
		Assert.Equal(new Vector3(0, -264, 0), bombRow.transform.localPosition);
		Assert.Equal("block_16_1", bombRow.itemSprite.spriteName);
		Assert.Equal("10 Egg", bombRow.priceLabel.text);

		List<PossessionItem> owned = new List<PossessionItem>();
		// Resources.FindObjectsOfTypeAll also returns inactive objects, so only active tiles are
		// counted. The "Owned" template itself stays inactive.
		foreach (PossessionItem item in Resources.FindObjectsOfTypeAll(typeof(PossessionItem)))
			if (item.gameObject.activeSelf) owned.Add(item);
		Assert.Equal(8, owned.Count);
		Assert.False(Named<PossessionItem>("Owned").gameObject.activeSelf);
		PossessionItem bombs = owned.Find(item => item.itemType == BuyDiamondButton.ItemType.Bomb);
		Assert.Equal(new Vector3(510, -360, 0), bombs.transform.localPosition);
		// The count label reads "x4" because bombPoint was set to 4 before the shop opened.
		Assert.Equal("x4", bombs.transform.FindChild("numberLabel").GetComponent<UILabel>().text);
	}
}
