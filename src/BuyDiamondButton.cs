/*
 * Turns the shop item chosen in the Inspector into a purchase paid with the in-game currency. The
 * static itemList table supplies the title, text, sprite, price and grant amount for each
 * ItemType. OpenBuyWindow copies that row and this button's flags into the shared BuyDiamondWindow
 * and registers BuySccessItem as the first success callback. After the window has taken the price,
 * BuySccessItem applies the grant to SaveData through AddItem and reports the change. The static
 * helpers read the same table and SaveData to build labels and owned counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyDiamondButton : MonoBehaviour {

	/// <summary>
	/// Suffix placed after the price in the Japanese text built by GetPriceButtonText.
	/// </summary>
	private const string PriceJP2 = "個と交換";
	public ItemType itemType;
	public  BuyDiamondWindow buyDiamondWindow;
	/// <summary>
	/// Copied to the window by OpenBuyWindow; there it sends the purchase to BuyStartDirectDiamond,
	/// which falls back to the BuyButton on the same object when the balance is too low.
	/// </summary>
	public bool directFlag = false;
	/// <summary>
	/// When set, OpenBuyWindow starts the purchase at once instead of showing the window.
	/// </summary>
	public bool immediateFlag = false;
	/// <summary>
	/// Copied to the window, where it decides whether the Facebook button is shown and where the
	/// yes button sits.
	/// </summary>
	public bool faceBookFlag = false;
	/// <summary>
	/// When false, OnClick does nothing, but OpenBuyWindow can still be called directly.
	/// </summary>
	public bool onClickFlag = true;
	/// <summary>
	/// Extra callbacks that run after this button's own grant; null entries are skipped when they
	/// are copied.
	/// </summary>
	public List<CallMethod> buySccessMethodList = new List<CallMethod>();
	/// <summary>
	/// Declaration order matters: the value is cast to int and used as an index into itemList. Max
	/// has no row in that table.
	/// </summary>
	public enum ItemType{
		ContinueTicket,
		LifeUp,
		Hammer,
		Rainbow,
		LifeLimitPlus,
		Slow,
		Bomb,
		Cross,
		StagePlayUnlock,
		CatCapacity2,
		CatCapacity3,
		CatCapacity4,
		CatCapacity5,
		CatCapacity6,
		CatCapacity7,
		CatCapacity8,
		Max,
	}
	
	/// <summary>
	/// Indexed by (int)ItemType, so rows must stay in enum order. For example, StagePlayUnlock is
	/// 8, and the ninth row carries Category.StageUnlock. The seven CatCapacity rows differ only in
	/// price (5 up to 130), one row for each of CatCapacity2 to CatCapacity8.
	/// </summary>
	public static readonly List<Item> itemList = new List<Item> {
		new Item{
			titleJP = "ムーブプラス",
			titleEN = "MovePlus",
			textJP = "+5回動かせるアイテムです",
			textEN  = "It is the Item to move five more times",
			itemSpriteName = "continue",
			itemPrice = 10,
			addNum = 1,
			category = BuyDiamondWindow.Category.ContinueTicket,
		},
		new Item{
			titleJP = "ライフポイントx5",
			titleEN = "LifePoint x5",
			textJP = "ステージに挑戦するためのポイントです",
			textEN  = "It is a point of order to challenge the stage",
			itemSpriteName = "life",
			itemPrice = 10,
			addNum = 5,
			category = BuyDiamondWindow.Category.LifeUp,
		},
		new Item{
			titleJP = "ほうきx3",
			titleEN = "broom x3",
			textJP = "好きな場所のマークを一つ破壊できます",
			textEN  = "You can destroy one mark",
			itemSpriteName = "sword", 
			itemPrice = 15,
			addNum = 3,
			category = BuyDiamondWindow.Category.Hammer,
		},
		new Item{
			titleJP = "レインボーブロック x3",
			titleEN = "RainbowBlock x3",
			textJP = "一種類のブロックを全て消します",
			textEN  = "I turn off all the blocks of one type",
			itemSpriteName = "block_19_1",
			itemPrice = 10,
			addNum = 3,
			category = BuyDiamondWindow.Category.Rainbow,
		},
		new Item{
			titleJP = "ライフ上限+3",
			titleEN = "LifeLimit+3",
			textJP = "ライフ上限が増えます",
			textEN  = "Life limit increases.",
			itemSpriteName = "add_life",
			itemPrice = 80,
			addNum = 3,
			category = BuyDiamondWindow.Category.LifeLimitPlus,
		},
		new Item{
			titleJP = "スローブロック x3",
			titleEN = "SlowBlock x3",
			textJP = "スローになりMovesが減らなくなります",
			textEN  = "Moves will not reduce it becomes slow",
			itemSpriteName = "block_21_1",
			itemPrice = 10,
			addNum = 3,
			category = BuyDiamondWindow.Category.Slow,
		},
		new Item{
			titleJP = "爆弾ブロック x3",
			titleEN = "BombBlock x3",
			textJP = "消えると周りのブロックを巻き込みます",
			textEN  = "The inclusion of the block around it disappears",
			itemSpriteName = "block_16_1",
			itemPrice = 10,
			addNum = 3,
			category = BuyDiamondWindow.Category.Bomb,
		},
		new Item{
			titleJP = "クロスブロック x3",
			titleEN = "CrossBlock x3",
			textJP = "十字にブロックを破壊します",
			textEN  = "I will destroy the block to cross",
			itemSpriteName = "block_14_1",
			itemPrice = 10,
			addNum = 3,
			category = BuyDiamondWindow.Category.Cross,
		},
		new Item{
			titleJP = "ステージロック解除",
			titleEN = "StageUnlock",
			textJP = "ステージのロックを解除します",
			textEN = "I will unlock the stage",
			itemSpriteName = "frame_6_lock",
			itemPrice = 10,
			addNum = 1,
			category = BuyDiamondWindow.Category.StageUnlock, 
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 5,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 10,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 20,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 35,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 60,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 90,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
		new Item{
			titleJP = "ネコちゃん +1",
			titleEN = "Cat Plus +1",
			textJP = "ネコちゃんの出せる数が増えます。",
			textEN  = "Cat will increase.",
			itemSpriteName = "block_8_1",
			itemPrice = 130,
			addNum = 1,
			category = BuyDiamondWindow.Category.CatCapacity,
		},
	};
	/// <summary>
	/// One shop row: display strings for both languages, the price charged, and the amount AddItem
	/// adds to the counter chosen by category.
	/// </summary>
	[System.Serializable]
	public class Item{
		public string titleJP;
		public string titleEN;
		public string textJP;
		public string textEN;
		public string itemSpriteName;
		public int itemPrice;
		/// <summary>
		/// Amount granted per purchase; it is also sent as the item count in the usage report.
		/// </summary>
		public int addNum;
		public BuyDiamondWindow.Category category;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		if (onClickFlag) {
			OpenBuyWindow ();
		}
	}

	/// <summary>
	/// Sets the shared window up for this item and then either opens it or buys at once. Any
	/// earlier setup on the window is overwritten.
	/// </summary>
	public void OpenBuyWindow(){
		int intItemType = (int)itemType;

		buyDiamondWindow.itemNo = intItemType;
		// Clearing first matters: callbacks left by an earlier OpenBuyWindow call on the same
		// window would otherwise fire on this purchase as well.
		buyDiamondWindow.buySccessMethodList.Clear();
		// Placed first so the item is granted before any extra callback runs. It names
		// BuySccessItem as a string, so the two must stay in step.
		buyDiamondWindow.buySccessMethodList.Add( new CallMethod(gameObject, "BuySccessItem", string.Empty) );
		for(int i=0; i<buySccessMethodList.Count; i++)
		{
			if(buySccessMethodList[i] == null)
				continue;
			
			buyDiamondWindow.buySccessMethodList.Add( buySccessMethodList[i] );
		}

		buyDiamondWindow.titleJp = itemList[intItemType].titleJP;
		buyDiamondWindow.titleEn = itemList[intItemType].titleEN;
		buyDiamondWindow.itemSprite.spriteName = itemList[intItemType].itemSpriteName;
		buyDiamondWindow.textJp = itemList[intItemType].textJP;
		buyDiamondWindow.textEn = itemList[intItemType].textEN;
		// The window checks this price against diamondPoint and deducts it before calling
		// BuySccessItem.
		buyDiamondWindow.itemPrise = itemList[intItemType].itemPrice;
		buyDiamondWindow.directFlag = directFlag;
		buyDiamondWindow.faceBookFlag = faceBookFlag;


		// The immediate path skips Open, so labels and the Facebook button layout are not
		// refreshed. BuyStart still honours the directFlag copied above.
		if (immediateFlag) {
			buyDiamondWindow.BuyStart();
		} else {
			buyDiamondWindow.Open ();
		}
	}

	/// <summary>
	/// Runs as a success callback after the window has already deducted the price. That is why the
	/// "before" balance is rebuilt as the current balance plus the price. Example: 25 diamonds and
	/// price 10 give 15 now, reported as before 25, after 15.
	/// </summary>
	private void BuySccessItem(){
		int intItemType = (int)itemType;
		// The item count before the purchase is recovered as afterItemCount minus addNum. For
		// example, continuePoint 2 plus 1 gives after 3 and before 2.
		int afterItemCount = AddItem(itemList[intItemType].category, itemList[intItemType].addNum);
		// Stage unlocks are left out because AddItem's StageUnlock branch sends its own report and
		// returns -1.
		if (itemType != ItemType.StagePlayUnlock) {
			BuyDiamondWindow.SendUserItemsData ((int)itemList [intItemType].category, (int)BuyDiamondWindow.ItemId.Buy, 0, itemList [intItemType].addNum, afterItemCount - itemList [intItemType].addNum, afterItemCount, itemList [intItemType].itemPrice, SaveData.instance.data.diamondPoint + itemList [intItemType].itemPrice, SaveData.instance.data.diamondPoint);
		}
	}

	/// <summary>
	/// Adds addNum to the SaveData counter chosen by category and returns the new value.
	/// </summary>
	private int  AddItem(BuyDiamondWindow.Category category, int addNum){
		switch(category){
		case BuyDiamondWindow.Category.ContinueTicket:
			return SaveData.instance.data.continuePoint += addNum;
		case BuyDiamondWindow.Category.LifeUp:
			return SaveData.instance.data.chancePoint += addNum;
		case BuyDiamondWindow.Category.Hammer:
			return SaveData.instance.data.hammerPoint += addNum;
		case BuyDiamondWindow.Category.Rainbow:
			return SaveData.instance.data.rainbowPoint += addNum;
		// Raises both the life limit and the current life, and returns the limit. Example:
		// addChance 0, chancePoint 4 and addNum 3 give addChance 3 and chancePoint 7, and 3 is
		// returned.
		case BuyDiamondWindow.Category.LifeLimitPlus:
			SaveData.instance.data.addChance += addNum;
			SaveData.instance.data.chancePoint += addNum;
			return SaveData.instance.data.addChance;
		case BuyDiamondWindow.Category.Slow:
			return SaveData.instance.data.slowPoint += addNum;
		case BuyDiamondWindow.Category.Bomb:
			return SaveData.instance.data.bombPoint += addNum;
		case BuyDiamondWindow.Category.Cross:
			return SaveData.instance.data.crossPoint += addNum;
		case BuyDiamondWindow.Category.CatCapacity:
			return SaveData.instance.data.catCapacityCurrent += addNum;
		case BuyDiamondWindow.Category.StageUnlock:
				int intItemType = (int)itemType;
				// Reports playLockStageSpan stages unlocked, or 25 when the lock is still at
				// playLockStageStart.
				int unlockCount = SaveData.playLockStageSpan;
				if( SaveData.instance.data.playLockStage == SaveData.playLockStageStart ){
					unlockCount = 25;
				}
				SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Diamond);
				BuyDiamondWindow.SendUserItemsData((int)itemList[intItemType].category,(int)BuyDiamondWindow.ItemId.Buy,0,unlockCount,SaveData.instance.data.playLockStage,SaveData.instance.data.playLockStage+unlockCount,itemList[intItemType].itemPrice,SaveData.instance.data.diamondPoint + itemList[intItemType].itemPrice,SaveData.instance.data.diamondPoint);
				return -1;
		default:
			// Only this fallback branch calls Save; it returns -1 like the unlock branch.
			SaveData.instance.Save();
			return -1;
		}
	}
	/// <summary>
	/// Current owned count for the counters the table grants. For LifeLimitPlus it is the total
	/// limit, addChance plus chanceMax. StagePlayUnlock, the CatCapacity values and Max return -1.
	/// </summary>
	public static int GetItemPossession(ItemType itemType){
		switch (itemType) {
		case ItemType.Bomb:
			return SaveData.instance.data.bombPoint;
		case ItemType.ContinueTicket:
			return SaveData.instance.data.continuePoint;
		case ItemType.Cross:
			return SaveData.instance.data.crossPoint;
		case ItemType.Hammer:
			return SaveData.instance.data.hammerPoint;
		case ItemType.LifeLimitPlus:
			return SaveData.instance.data.addChance + SaveData.chanceMax;
		case ItemType.LifeUp:
			return SaveData.instance.data.chancePoint;
		case ItemType.Rainbow:
			return SaveData.instance.data.rainbowPoint;
		case ItemType.Slow:
			return SaveData.instance.data.slowPoint;
		default:
			return -1;
		}
	}
	/// <summary>
	/// Builds the price label from the table. Outside Japanese, price 10 gives "10 Egg".
	/// </summary>
	public static string GetPriceButtonText(ItemType itemType){
		if ( MainManager.instance.GetLanguageIsJapanese(true) ) {
			return "たまご" + itemList[(int)itemType].itemPrice + PriceJP2;
		} else {
			return itemList[(int)itemType].itemPrice + " Egg";
		}
	}
	/// <summary>
	/// Returns the item description in Japanese or English, chosen by GetLanguageIsJapanese(false).
	/// </summary>
	public static string GetDescriptionText(ItemType itemType){
		if ( MainManager.instance.GetLanguageIsJapanese(false) ) {
			return itemList[(int)itemType].textJP;
		} else {
			return itemList[(int)itemType].textEN;
		}
	}
}
