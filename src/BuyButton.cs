/*
 * Sets up a shared BuyWindow from this button's inspector fields and opens it, then applies
 * purchased goods to SaveData. A click copies the item id, titles, texts and sprite into the
 * window and registers one success callback made of this GameObject and buySuccessMethodName. The
 * BuySuccess handlers each raise a SaveData counter, save, and report category, amount, before and
 * after values through SendPurchaseData. Two static helpers map a Category to a sprite name and
 * grant items of a category straight to SaveData.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyButton : MonoBehaviour
{
	/// <summary>
	/// This window is shared, so each button that opens it overwrites the previous button's item
	/// fields and success callback, and the window holds only the last item opened.
	/// </summary>
	public BuyWindow buyWindow;
	public string buySuccessMethodName;
	public string itemId;
	public string titleJp;
	public string titleEn;
	public string itemSpriteName;
	public string textJp;
	public string textEn;
	/// <summary>
	/// OnClick checks both flags on their own, so with both set one click runs OpenBuyWindow and
	/// then DirectBuyItem.
	/// </summary>
	public bool buyDirectFlag;
	public bool onClickFlag = true;
	/// <summary>
	/// Passed to the window by reference, not copied, so later edits to this list are seen by the
	/// window too.
	/// </summary>
	public List<CallMethod> buySpecialMethodList;

	/// <summary>
	/// Members before Hammer take 0 to 5 implicitly, and the later explicit values leave gaps;
	/// handlers send the int value of a member to SendPurchaseData.
	/// </summary>
	public enum Category
	{
		AdFree,
		Coin,
		Cash,
		ContinueTicket,
		GachaTicket,
		LifeUp,
		Hammer = 11,//ぬるぬるにならないようちょっと離すでござるー
		Rainbow = 12,//ぬるぬるにならないようちょっと離すでござるー
		LifeLimitPlus = 13,//ぬるぬるにならないようちょっと離すでござるー
		Bomb = 14,
		Cross = 15,
		Diamond_1 = 21,
		Diamond_2 = 22,
		Diamond_3 = 23,
		Diamond_4 = 24,
		Diamond_5 = 25,
		Diamond_6 = 26,
		StageUnlock = 31,
		DifficultStageUnlock = 32,
		Cat = 41,
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnClick()
	{
		// Returns early so that a disabled component ignores clicks.
		if(this.enabled == false) return;
		
		if(onClickFlag)
		{
			OpenBuyWindow();
		}

		if(buyDirectFlag)
		{
			DirectBuyItem();
		}
	}

	public void OpenBuyWindow()
	{
		// Clearing first leaves exactly one success callback, for this button, even when another
		// button used the window before.
		buyWindow.buySccessMethodList.Clear();
		buyWindow.buySccessMethodList.Add(new CallMethod(this.gameObject, buySuccessMethodName, string.Empty));

		buyWindow.itemId = itemId;
		buyWindow.titleJp = titleJp;
		buyWindow.titleEn = titleEn;
		buyWindow.itemSprite.spriteName = itemSpriteName;
		buyWindow.textJp = textJp;
		buyWindow.textEn = textEn;

		buyWindow.buySpecialMethodList = buySpecialMethodList;

		buyWindow.Open();
	}

	public void DirectBuyItem()
	{
		buyWindow.buySccessMethodList.Clear();
		buyWindow.buySccessMethodList.Add(new CallMethod(this.gameObject, buySuccessMethodName, string.Empty));

		buyWindow.itemId = itemId;
		buyWindow.titleJp = titleJp;
		buyWindow.titleEn = titleEn;
		buyWindow.itemSprite.spriteName = itemSpriteName;
		buyWindow.textJp = textJp;
		buyWindow.textEn = textEn;

		buyWindow.buySpecialMethodList = buySpecialMethodList;

		// Setup is identical to OpenBuyWindow; only this last call differs, DirectOpen instead of
		// Open.
		buyWindow.DirectOpen();
	}

	private void BuySuccessLifePoint()
	{	int beforeChancePoint = SaveData.instance.data.chancePoint;
		SaveData.instance.data.chancePoint = SaveData.chanceMax + SaveData.instance.data.addChance;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.LifeUp, SaveData.chanceMax + SaveData.instance.data.addChance, beforeChancePoint, SaveData.instance.data.chancePoint, 100);
	}

	private void BuySccessContinueTicket()
	{
		// The counter is saved before the report, and the before value is rebuilt by subtracting
		// the amount, e.g. 4 after the increment is reported as 3 to 4.
		SaveData.instance.data.continuePoint++;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.ContinueTicket, 1, SaveData.instance.data.continuePoint - 1, SaveData.instance.data.continuePoint, 100);
	}

	private void BuySuccessHammer()
	{
		SaveData.instance.data.hammerPoint += 3;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Hammer, 3, SaveData.instance.data.hammerPoint - 3, SaveData.instance.data.hammerPoint, 150);
	}

	private void BuySuccessRainbow()
	{
		SaveData.instance.data.rainbowPoint += 3;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Rainbow, 3, SaveData.instance.data.rainbowPoint - 3, SaveData.instance.data.rainbowPoint, 150);
	}

	private void BuySuccessAddLifeLimit()
	{
		// Raises the limit by 3 and refills chancePoint to the new capacity; before and after are
		// reported as capacities, e.g. chanceMax 5 and addChance 0 becomes 5 to 8.
		SaveData.instance.data.addChance += 3;
		SaveData.instance.data.chancePoint = SaveData.chanceMax + SaveData.instance.data.addChance;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.LifeLimitPlus, 3, SaveData.chanceMax + SaveData.instance.data.addChance - 3, SaveData.chanceMax + SaveData.instance.data.addChance, 1000);
	}

	private void BuySuccessDiamond1()
	{
		// Each diamond handler has this shape with its own amount and fixed last argument; before
		// is the new total minus the amount, e.g. 5 diamonds plus 10 is reported as 5 to 15.
		SaveData.instance.data.diamondPoint += 10;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Diamond_1, 10, SaveData.instance.data.diamondPoint - 10, SaveData.instance.data.diamondPoint, 100);
	}

	private void BuySuccessDiamond2()
	{
		SaveData.instance.data.diamondPoint += 20;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Diamond_2, 20, SaveData.instance.data.diamondPoint - 20, SaveData.instance.data.diamondPoint, 200);
	}

	private void BuySuccessDiamond3()
	{
		SaveData.instance.data.diamondPoint += 40;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Diamond_3, 40, SaveData.instance.data.diamondPoint - 40, SaveData.instance.data.diamondPoint, 380);
	}

	private void BuySuccessDiamond4()
	{
		SaveData.instance.data.diamondPoint += 200;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Diamond_4, 200, SaveData.instance.data.diamondPoint - 200, SaveData.instance.data.diamondPoint, 1800);
	}

	private void BuySuccessDiamond5()
	{
		SaveData.instance.data.diamondPoint += 1000;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Diamond_5, 1000, SaveData.instance.data.diamondPoint - 1000, SaveData.instance.data.diamondPoint, 5900);
	}

	private void BuySuccessDiamond6()
	{
		SaveData.instance.data.diamondPoint += 2000;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData((int)Category.Diamond_6, 2000, SaveData.instance.data.diamondPoint - 2000, SaveData.instance.data.diamondPoint, 9800);
	}

	private void BuySuccessStageUnlock()
	{	int unlockCount = SaveData.playLockStageSpan;
		// The first unlock, made while still at the starting lock stage, counts 25 stages instead
		// of playLockStageSpan.
		if(SaveData.instance.data.playLockStage == SaveData.playLockStageStart) unlockCount = 25;
		// Reported before AddPlayLockStage runs, so playLockStage still holds the value before the
		// unlock; this handler makes no Save call of its own.
		buyWindow.SendPurchaseData((int)Category.StageUnlock, unlockCount, SaveData.instance.data.playLockStage, SaveData.instance.data.playLockStage + unlockCount, 100);
		SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Ticket);
	}

	/// <summary>
	/// Picks the sprite name for a category, writes it to the sprite and returns it; itemId is not
	/// read, and categories with no case, such as Coin, Cash or Diamond_2 to Diamond_6, get an
	/// empty name.
	/// </summary>
	public static string SetSpriteName(UISprite sprite, Category category, int itemId)
	{
		string spriteName = string.Empty;

		switch(category)
		{
			case Category.ContinueTicket:
				spriteName = "continue";
			break;
			
			case Category.LifeUp:
				spriteName = "life";
			break;
			
			case Category.Hammer:
				spriteName = "sword";
			break;

			case Category.Rainbow:
				spriteName = "block_19_1";
			break;

			case Category.LifeLimitPlus:
				spriteName = "add_life";
			break;

			case Category.Bomb:
				spriteName = "block_16_1";
			break;
			
			case Category.Cross:
				spriteName = "block_14_1";
			break;

			case Category.Diamond_1:
				spriteName = "diamond";
			break;
			
			case Category.StageUnlock:
				spriteName = "frame_6_1";
			break;

			case Category.DifficultStageUnlock:
				spriteName = "frame_6_6";
			break;
		}

		sprite.spriteName = spriteName;

		return spriteName;
	}

	/// <summary>
	/// Grants itemNum units of a category directly to SaveData and saves once at the end, also for
	/// categories with no case, which change nothing.
	/// </summary>
	public static void GetItem(Category category, int itemId, int itemNum)
	{
		switch(category)
		{
			case Category.ContinueTicket:
				SaveData.instance.data.continuePoint += itemNum;
			break;
			
			case Category.LifeUp:
				// Adds on top of the current count, with no cap at chanceMax plus addChance.
				SaveData.instance.data.chancePoint += itemNum;
			break;
			
			case Category.Hammer:
				SaveData.instance.data.hammerPoint += itemNum;
			break;
				
			case Category.Rainbow:
				SaveData.instance.data.rainbowPoint += itemNum;
			break;
				
			case Category.LifeLimitPlus:
				// Raises the limit and the current chance by the same amount, while the purchase
				// handler refills to full.
				SaveData.instance.data.addChance += itemNum;
				SaveData.instance.data.chancePoint += itemNum;
			break;
				
			case Category.Bomb:
				SaveData.instance.data.bombPoint += itemNum;
			break;
				
			case Category.Cross:
				SaveData.instance.data.crossPoint += itemNum;
			break;
			
			case Category.Diamond_1:
				SaveData.instance.data.diamondPoint += itemNum;
			break;
			
			case Category.StageUnlock:
			{
				WorldManager.worldMode = WorldManager.Mode.Normal;
				// For the first itemNum stages, itemId is used as a star value: a missing entry is
				// appended, a lower one is raised and a higher one kept, e.g. itemNum 3, itemId 2
				// and stars [3] give [3, 2, 2]. Each stage is saved under its 1-based number.
				for(int j = 0; j < itemNum; j++)
				{
					if(SaveData.instance.data.stageStars.Count < j + 1)
					{
						SaveData.instance.data.stageStars.Add(itemId);
					}
					else if(SaveData.instance.data.stageStars[j] < itemId)
					{
						SaveData.instance.data.stageStars[j] = itemId;
					}
					SaveData.instance.StageSave((int)WorldManager.Mode.Normal, j+1, SaveData.instance.data.stageStars[j]);
				}

				// Reloads the current scene so the unlocked stages show; the Save after the switch
				// still runs after this call.
				SceneManager2.instance.Load(Application.loadedLevelName);
			}
			break;

			case Category.DifficultStageUnlock:
			{
				WorldManager.worldMode = WorldManager.Mode.Difficult;
				// Same as the normal-mode loop, but on the difficult list in stageStarsData.
				for(int j = 0; j < itemNum; j++)
				{
					if(SaveData.instance.stageStarsData.difficult.Count < j + 1)
					{
						SaveData.instance.stageStarsData.difficult.Add(itemId);
					}
					else if(SaveData.instance.stageStarsData.difficult[j] < itemId)
					{
						SaveData.instance.stageStarsData.difficult[j] = itemId;
					}
					SaveData.instance.StageSave((int)WorldManager.Mode.Difficult, j+1, SaveData.instance.stageStarsData.difficult[j]);
				}
				SceneManager2.instance.Load(Application.loadedLevelName);
			}
			break;
		}

		SaveData.instance.Save();
	}
}
