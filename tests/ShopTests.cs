using Example;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class ShopWindowTests : GameTest
{
	[Fact]
	public void RowsAndOwnedItemsAreLaidOutFromTheTemplates()
	{
		ShopItem rowTemplate = null;
		PossessionItem ownedTemplate = null;
		LoadScene(() =>
		{
			Scenes.MainObject();
			ShopWindow shop = new GameObject("Shop").AddComponent<ShopWindow>();
			shop.itemTypeList = new List<BuyDiamondButton.ItemType> { BuyDiamondButton.ItemType.Hammer, BuyDiamondButton.ItemType.Rainbow, BuyDiamondButton.ItemType.Bomb };
			GameObject row = Child("Row", shop.gameObject);
			row.transform.localPosition = new Vector3(0, 200, 0);
			rowTemplate = row.AddComponent<ShopItem>();
			rowTemplate.buyDiamondButton = row.AddComponent<BuyDiamondButton>();
			GameObject owned = Child("Owned", shop.gameObject);
			owned.transform.localPosition = new Vector3(-150, -300, 0);
			ownedTemplate = owned.AddComponent<PossessionItem>();
			shop.shopItemBase = rowTemplate;
			shop.possessionItemBase = ownedTemplate;
		});
		SaveData.instance.data.bombPoint = 4;
		Engine.Run(2);

		Assert.False(rowTemplate.gameObject.activeSelf);
		Assert.False(ownedTemplate.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 200, 0), Named<ShopItem>("broom x3").transform.localPosition);
		Assert.Equal(new Vector3(0, 106, 0), Named<ShopItem>("RainbowBlock x3").transform.localPosition);
		ShopItem bombRow = Named<ShopItem>("BombBlock x3");
		Assert.Equal(new Vector3(0, 12, 0), bombRow.transform.localPosition);
		Assert.Equal("block_16_1", bombRow.itemSprite.spriteName);
		Assert.Equal("10 Egg", bombRow.priceLabel.text);

		List<PossessionItem> owned = new List<PossessionItem>();
		foreach (PossessionItem item in Resources.FindObjectsOfTypeAll(typeof(PossessionItem)))
			if (item != ownedTemplate) owned.Add(item);
		Assert.Equal(3, owned.Count);
		PossessionItem bombs = owned.Find(item => item.itemType == BuyDiamondButton.ItemType.Bomb);
		Assert.Equal(new Vector3(90, -300, 0), bombs.transform.localPosition);
		Assert.Equal("x4", bombs.transform.FindChild("numberLabel").GetComponent<UILabel>().text);
	}
}
