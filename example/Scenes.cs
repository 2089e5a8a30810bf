/*
 * Builds the object trees of the game's scenes in code. Register maps each scene name to a
 * builder, and each builder calls MainObject first, then creates objects, attaches components and
 * fills their fields, either directly, through Wire and Place with field names as strings, or by
 * reflection. Buttons are TouchMessage objects whose target and method names route a tap to a
 * manager. Each purchase flow reuses one exchange window, one money buy window and one egg shop
 * per scene. Steps are ordered so that every field is filled before a later step reads it.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>
	/// The game's four scenes, as the Unity editor would have laid them out: each builder makes the
	/// objects its scripts reference, the children found by path, the templates that are copied and
	/// the buttons. Art is left to the engine's blank placeholders.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// EventGame is registered with the same Stage builder as Stage, so both scenes get an
		/// identical object tree, and a change to Stage reaches both.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("ModeSelect", ModeSelect);
			Engine.RegisterScene("StageSelect000", StageSelect);
			Engine.RegisterScene("Stage", Stage);
			Engine.RegisterScene("EventGame", Stage);
		}

		/// <summary>The persistent Main object every scene holds; the copy in later scenes removes
		/// itself.</summary>
		public static void MainObject()
		{
			GameObject main = Obj("Main", null);
			MainManager mainManager = main.AddComponent<MainManager>();
			SaveData save = main.AddComponent<SaveData>();
			// SaveData's two access components are assigned straight to its fields. mainManager,
			// informationWindow and the sprite list go through Wire with the field name as a
			// string, so those strings must match fields of SaveData and MainManager.
			save.oRMAccess = main.AddComponent<ORMAccess>();
			save.oRMAccessMst = main.AddComponent<ORMAccessMst>();
			Wire(save, "mainManager", mainManager);
			main.AddComponent<SceneManager2>();
			Wire(mainManager, "informationWindow", Window("InformationWindow", main));
			// These are the two sprite names set later in this file: tx_map on the map title and
			// logo_play on the Play button's logo.
			Wire(mainManager, "japaneseSpriteNames", new List<string> { "tx_map", "logo_play" });
		}

		// ---- ModeSelect (title) ----

		static void ModeSelect()
		{
			MainObject();
			Obj("Mediation", null).AddComponent<Cross.MediationManager>();
			ModeSelectManager manager = Obj("ModeSelect", null).AddComponent<ModeSelectManager>();
			manager.window = Window("TitleWindow", manager.gameObject, false);
			// Start sends FacebookLoginFinish to the manager's object and is also kept as
			// stageButton. Ranking sends SetRankingToTitle and is not kept.
			manager.stageButton = Button("Start", manager.window, manager.gameObject, "FacebookLoginFinish");
			Button("Ranking", manager.window, manager.gameObject, "SetRankingToTitle");
		}

		// ---- StageSelect000 (map) ----

		static void StageSelect()
		{
			MainObject();
			GameObject root = Obj("StageSelect", null);
			StageSelectManager manager = root.AddComponent<StageSelectManager>();

			// The map nests Map, MapScale, MapMove and Background. TouchMove gets the scale and
			// move objects and the background's object, and the stage icons also hang under
			// MapMove.
			TouchMove map = Add<TouchMove>("Map", root);
			map.scale = Obj("MapScale", map.gameObject);
			map.move = Obj("MapMove", map.scale);
			manager.background = Add<UISprite>("Background", map.move);
			manager.background.transform.localScale = new Vector3(480, 2400, 1);
			Add<UISprite>("Title", root).spriteName = "tx_map";
			map.background = manager.background.gameObject;
			// Ten icons make one row. With the 60 step, icon 9 sits at y 270, so a copy shifted by
			// copyOffsetY 600 would start at 330 and keep the 60 spacing.
			for (int i = 0; i < 10; i++) manager.stageIcons.Add(StageIconTemplate(i, map.move, manager));
			manager.copyOffsetY = 600;

			// The two world arrows and the eight mode buttons all set nextSceneSame, which the
			// Ranking, Eggs, Life and Shop buttons leave at its default. A mode's method is "Set"
			// + mode + "World", so Difficult sends SetDifficultWorld.
			manager.nextWorldButton = Button("NextWorld", root, root, "SetNextWorld").gameObject;
			manager.nextWorldButton.GetComponent<TouchMessage>().nextSceneSame = true;
			manager.prevWorldButton = Button("PrevWorld", root, root, "SetPrevWorld").gameObject;
			manager.prevWorldButton.GetComponent<TouchMessage>().nextSceneSame = true;
			foreach (string mode in new[] { "Difficult", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Event1" })
				Button(mode, root, root, "Set" + mode + "World").nextSceneSame = true;
			Button("Ranking", root, root, "SetRankingToStage");

			// The money buy window is built before the egg shop, whose buttons take it. The
			// exchange window is built before the Life button, the shop and the ready window,
			// which all take it.
			BuyWindow buyWindow = MoneyBuyWindow(root);
			manager.diamondShopWindow = DiamondShopWindow(root, buyWindow);
			BuyDiamondWindow exchange = ExchangeWindow(root, root);
			Button("Eggs", root, root, "OpenDiamondShopWindow");

			// The Life button's BuyDiamondButton sits on the same object as its TouchMessage, with
			// onClickFlag false.
			manager.lifePointBuyButton = ExchangeButton(Button("Life", root, root, "OpenLifePointBuyWindow").gameObject, BuyDiamondButton.ItemType.LifeUp, exchange, false);
			manager.shopWindow = Shop(root, exchange);
			// Each name must be a public instance field of StageManager of type List<UILabel>.
			// Otherwise GetField returns null and the read throws, or the cast fails. Each label
			// is added under the shop window with the field's name.
			foreach (string count in new[] { "shopLifeText", "shopHammerText", "shopContinueText", "shopRainbowText", "shopLifeLimitPlusText", "shopSlowText", "shopBombText", "shopCrossText" })
				((List<UILabel>)typeof(StageSelectManager).GetField(count).GetValue(manager)).Add(Add<UILabel>(count, manager.shopWindow));
			// The Shop button is given two method names, OpenShopWindow then UpdateShop, both
			// aimed at root.
			Button("Shop", root, root, "OpenShopWindow", "UpdateShop");

			manager.readyWindow = ReadyWindow(root, manager, exchange);
			// The unlock window's sprite and labels are found by these child names.
			manager.unlockWindow = Window("UnlockWindow", root);
			Add<UISprite>("UnlockItemSprite", manager.unlockWindow);
			Add<UILabel>("UnlockItemName", manager.unlockWindow);
			Add<UILabel>("UnlockPowerText", manager.unlockWindow);

			manager.loginBonusWindow = BuildLoginBonus(root);
			Settings(root);
		}

		/// <summary>One icon of the row that is copied for each page of stages; InitLock points its
		/// first entry at LoadStage.</summary>
		static StageIcon StageIconTemplate(int index, GameObject parent, StageSelectManager manager)
		{
			TouchMessage touch = Button("Icon" + index, parent, manager.gameObject);
			// Even icons sit at x -90 and odd ones at x 90, and each index climbs 60: icon 0 is at
			// (-90, -270) and icon 9 at (90, 270).
			touch.transform.localPosition = new Vector3(index % 2 == 0 ? -90 : 90, index * 60 - 270, 0);
			StageIcon icon = touch.gameObject.AddComponent<StageIcon>();
			icon.lockIcon = Add<UISprite>("Lock", icon).gameObject;
			return icon;
		}

		static MessageWindow ReadyWindow(GameObject root, StageSelectManager manager, BuyDiamondWindow exchange)
		{
			MessageWindow ready = Window("ReadyWindow", root, false);
			Button("Close", ready, ready.gameObject, "Close");
			// Item slots hang under Panel/DraggablePanel inside the ready window.
			GameObject items = Obj("DraggablePanel", Obj("Panel", ready.gameObject));
			// Each slot pairs a purchase item with a block type. The rainbow item uses
			// SameColorRelease and the cross item CrossRelease, so the names do not match one to
			// one.
			ItemSlot("RainbowBlock", items, manager, BuyDiamondButton.ItemType.Rainbow, BlockManager.Type.SameColorRelease, exchange);
			ItemSlot("SlowBlock", items, manager, BuyDiamondButton.ItemType.Slow, BlockManager.Type.Slow, exchange);
			ItemSlot("BombBlock", items, manager, BuyDiamondButton.ItemType.Bomb, BlockManager.Type.Bomb, exchange);
			ItemSlot("CrossBlock", items, manager, BuyDiamondButton.ItemType.Cross, BlockManager.Type.CrossRelease, exchange);
			manager.heart = Add<Heart>("Heart", ready);
			// Place must fill treasureWindow and the stars before the next two lines read them, so
			// this call has to stay first.
			Place(manager, ready, "star1", "star2", "star3", "mission", "treasureWindow");
			foreach (UISprite star in new[] { manager.star1, manager.star2, manager.star3 }) star.spriteName = "star";
			Place(manager, manager.treasureWindow.transform, "treasureSprite", "treasureItem", "treasureNum");
			// The logo is a child of the Play button. Play sends Play to root, and PlayEvent sends
			// Play2.
			Add<UISprite>("Logo", Button("Play", ready, root, "Play")).spriteName = "logo_play";
			Button("PlayEvent", ready, root, "Play2");

			// The lock is its own window, open while shown; eggs lift it.
			manager.playLockWindow = Add<MessageWindow>("PlayLock", ready, false);
			manager.playLock = manager.playLockWindow.gameObject;
			// Unlike the item slots, the Unlock button passes onClickFlag true.
			ExchangeButton(Button("Unlock", manager.playLockWindow, manager.playLock).gameObject, BuyDiamondButton.ItemType.StagePlayUnlock, exchange, true)
				.buySccessMethodList.Add(Call(manager, "OpenReadyWindow"));
			return ready;
		}

		/// <summary>An item to take into the stage: a tap toggles its check, or opens its purchase
		/// when none is held; a purchase shows in the window at once.</summary>
		static void ItemSlot(string name, GameObject parent, StageSelectManager manager, BuyDiamondButton.ItemType item, BlockManager.Type type, BuyDiamondWindow exchange)
		{
			// The method string is "UseItem:" plus the block type's enum name. BombBlock sends
			// "UseItem:Bomb", and RainbowBlock sends "UseItem:SameColorRelease".
			GameObject slot = Button(name, parent, manager.gameObject, "UseItem:" + type).gameObject;
			Add<UILabel>("Title", slot);
			Add<UISprite>("Sprite", slot);
			Add<UISprite>("Lock", slot).spriteName = "lock";
			// Check is the only child here given a trailing false.
			Add<UISprite>("Check", slot, false).spriteName = "check";
			// The purchase shares the slot's object with its TouchMessage rather than adding a
			// child.
			ExchangeButton(slot, item, exchange, false).buySccessMethodList.Add(Call(manager, "OpenReadyWindow"));
		}

		static BuyDiamondButton ExchangeButton(GameObject button, BuyDiamondButton.ItemType item, BuyDiamondWindow exchange, bool onClick)
		{
			// The purchase is attached to an existing object, so the button keeps the TouchMessage
			// and collider it already has. Callers pass onClick true for Unlock, the shop row's
			// Buy and the stage's Life, and false for the rest.
			BuyDiamondButton buy = button.AddComponent<BuyDiamondButton>();
			buy.itemType = item;
			buy.buyDiamondWindow = exchange;
			buy.onClickFlag = onClick;
			return buy;
		}

		/// <summary>The window that exchanges eggs for an item; its plus button opens the egg shop.</summary>
		static BuyDiamondWindow ExchangeWindow(GameObject parent, GameObject shopOwner)
		{
			MessageWindow window = Window("ExchangeWindow", parent, false);
			// BuyDiamondWindow lives on the Yes button's object, which is also yesButton. No sends
			// Close to that object, not to the window. The Stage builder finds No by name as a
			// direct child of the window, so its name and place must stay.
			BuyDiamondWindow exchange = Button("Yes", window, null).gameObject.AddComponent<BuyDiamondWindow>();
			exchange.window = window;
			exchange.yesButton = exchange.gameObject;
			// Plus sends OpenDiamondShopWindow to shopOwner, the same method the Eggs button
			// sends. Both builders pass root.
			exchange.plusButton = Button("Plus", window, shopOwner, "OpenDiamondShopWindow").gameObject;
			Button("No", window, exchange.gameObject, "Close");
			return exchange;
		}

		/// <summary>The window that buys with money through the store.</summary>
		static BuyWindow MoneyBuyWindow(GameObject parent)
		{
			MessageWindow window = Window("BuyWindow", parent, false);
			// This has the same layout as the exchange window: BuyWindow sits on the Buy button's
			// object, and Cancel sends Close to it.
			BuyWindow buy = Button("Buy", window, null).gameObject.AddComponent<BuyWindow>();
			buy.window = window;
			Button("Cancel", window, buy.gameObject, "Close");
			return buy;
		}

		static BuyButton MoneyBuyButton(string name, GameObject parent, BuyWindow buyWindow, string itemId, string successMethod, string titleJp, string titleEn)
		{
			BuyButton buy = Add<BuyButton>(name, parent);
			// Objects made through Button carry a BoxCollider, since the Stage builder reads one
			// back from the hammer button. Objects made with Add or Obj, like this one, Store
			// lives and Life, get theirs by hand.
			buy.gameObject.AddComponent<BoxCollider>();
			buy.buyWindow = buyWindow;
			buy.itemId = itemId;
			buy.buySuccessMethodName = successMethod;
			buy.titleJp = titleJp;
			buy.titleEn = titleEn;
			return buy;
		}

		static MessageWindow DiamondShopWindow(GameObject parent, BuyWindow buyWindow)
		{
			MessageWindow window = Window("DiamondShopWindow", parent);
			window.gameObject.AddComponent<DiamondShop>();
			// Index i gives item id "diamond" + (i + 1) and success method "BuySuccessDiamond" +
			// (i + 1). For i = 3 that is Egg200, diamond4, BuySuccessDiamond4, "たまご200個" and "200
			// Eggs".
			int[] eggs = { 10, 20, 40, 200, 1000, 2000 };
			for (int i = 0; i < eggs.Length; i++)
				MoneyBuyButton("Egg" + eggs[i], window.gameObject, buyWindow, "diamond" + (i + 1), "BuySuccessDiamond" + (i + 1), "たまご" + eggs[i] + "個", eggs[i] + " Eggs");
			// Lives bought straight from the store.
			GameObject lives = Obj("StoreLives", window.gameObject);
			lives.AddComponent<BoxCollider>();
			lives.AddComponent<BillingControllerCustom>().billingProductId = Cross.Android.BillingProductId.lifepoint;
			// Store lives skips eggs. Its TouchMessage sends OnClickExecuteOnCode to its own
			// object, which carries the BillingControllerCustom for the lifepoint product.
			lives.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = lives, methodName = "OnClickExecuteOnCode" });
			return window;
		}

		/// <summary>The egg shop's item rows and owned counts, copied from one template each.</summary>
		static MessageWindow Shop(GameObject parent, BuyDiamondWindow exchange)
		{
			MessageWindow window = Window("ShopWindow", parent);
			ShopWindow shop = window.gameObject.AddComponent<ShopWindow>();
			// The row template's buy button below starts as ContinueTicket, the first type in this
			// list.
			shop.itemTypeList = new List<BuyDiamondButton.ItemType>
			{
				BuyDiamondButton.ItemType.ContinueTicket, BuyDiamondButton.ItemType.LifeUp, BuyDiamondButton.ItemType.Hammer, BuyDiamondButton.ItemType.Rainbow,
				BuyDiamondButton.ItemType.LifeLimitPlus, BuyDiamondButton.ItemType.Slow, BuyDiamondButton.ItemType.Bomb, BuyDiamondButton.ItemType.Cross,
			};
			// The success window hangs under parent, not under the shop window.
			shop.buySuccessWindow = Window("BuySuccessWindow", parent);
			shop.shopItemBase = Add<ShopItem>("ShopRow", window, false);
			shop.shopItemBase.transform.localPosition = new Vector3(0, 300, 0);
			// The template's buy button passes onClickFlag true, and on success calls
			// OpenBuySuccessWindow on the shop.
			shop.shopItemBase.buyDiamondButton = ExchangeButton(Button("Buy", shop.shopItemBase, null).gameObject, BuyDiamondButton.ItemType.ContinueTicket, exchange, true);
			shop.shopItemBase.buyDiamondButton.buySccessMethodList.Add(Call(shop, "OpenBuySuccessWindow"));
			shop.possessionItemBase = Add<PossessionItem>("Owned", window, false);
			shop.possessionItemBase.transform.localPosition = new Vector3(-210, -360, 0);
			return window;
		}

		static LoginBonus BuildLoginBonus(GameObject parent)
		{
			LoginBonus bonus = Add<LoginBonus>("LoginBonus", parent, false);
			bonus.loginBonusPanel = Obj("LoginBonusPanel", bonus.gameObject, false);
			bonus.window = Add<Window>("Window", bonus.loginBonusPanel);
			bonus.CloseButton = Button("Close", bonus.loginBonusPanel, bonus.gameObject, "close").gameObject;
			// The close button starts switched off.
			bonus.CloseButton.SetActive(false);
			// Three items give the three boxes below. bonusBase takes the first box, so an empty
			// list would throw at loginbase[0].
			bonus.items = new List<LoginBonus.Items> { LoginBonus.Items.Diamond1, LoginBonus.Items.Diamond2, LoginBonus.Items.Diamond0 };
			bonus.bonusTotalY = 1;
			Place(bonus, bonus.loginBonusPanel.transform, "loginBonusLogo", "itemLabel", "dispFilter", "bonusParticle");
			for (int i = 0; i < bonus.items.Count; i++)
			{
				GameObject box = Button("Box" + (i + 1), bonus.window, null).gameObject;
				// The box's Button has no target, so Open on the box itself is its only send.
				box.GetComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = box, methodName = "Open" });
				// With i from 0 to 2, the boxes sit at x -140, 0 and 140.
				box.transform.localPosition = new Vector3(i * 140 - 140, 0, 0);
				LoginBonusBase boxBase = box.AddComponent<LoginBonusBase>();
				boxBase.loginBonus = bonus;
				bonus.loginbase.Add(boxBase);
			}
			bonus.bonusBase = bonus.loginbase[0];
			return bonus;
		}

		static void Settings(GameObject parent)
		{
			Setting setting = Add<Setting>("Setting", parent);
			// The Settings button sits on parent and sends Open to the Setting object. The name
			// input window also hangs under parent, not under Setting.
			Button("Settings", parent, setting.gameObject, "Open");
			setting.window = Window("SettingWindow", setting.gameObject, false);
			setting.nameInputWindow = Window<NameInputWindow>("NameInputWindow", parent, false);
			setting.nameInputWindow.input = Add<UIInput>("Input", setting.nameInputWindow);
			Button("OK", setting.nameInputWindow, setting.nameInputWindow.gameObject, "Decide");
			// Each pair is a button name and the method it sends to the Setting object.
			string[][] buttons =
			{
				new[] { "Sound", "ToggleMute" }, new[] { "Notification", "ToggleNotification" }, new[] { "NameDisplay", "ToggleNameDisp" },
				new[] { "Japanese", "SetJpLanguage" }, new[] { "English", "SetEnLanguage" },
				new[] { "ButtonJapanese", "SetJpButtonLanguage" }, new[] { "ButtonEnglish", "SetEnButtonLanguage" },
				new[] { "PrivacyPolicy", "OpenPlivacyPolicy" }, new[] { "Name", "OpenNameInputWindow" }, new[] { "Close", "Close" },
			};
			foreach (string[] button in buttons) Button(button[0], setting.window, setting.gameObject, button[1]);
			// Place must fill these fields before the loop below reads the seven check sprites,
			// which would be null otherwise.
			Place(setting, setting.window, "settingLogo", "notificationLabel", "soundLabel", "languageLabel", "buttonLanguageLabel", "nameInputLabel",
				"nameInputButtonLabel", "helpLabel", "catNameLabel", "deviceChangeCodeTitleLabel", "deviceChangeCodeDesLabel", "SoundCheckSprite",
				"NotificationCheckSprite", "nameDispCheckSprite", "LanguageJpCheckSprite", "LanguageEnCheckSprite", "ButtonLanguageJpCheckSprite", "ButtonLanguageEnCheckSprite");
			foreach (UISprite check in new[] { setting.SoundCheckSprite, setting.NotificationCheckSprite, setting.nameDispCheckSprite, setting.LanguageJpCheckSprite,
				setting.LanguageEnCheckSprite, setting.ButtonLanguageJpCheckSprite, setting.ButtonLanguageEnCheckSprite })
				check.spriteName = "check";
		}

		// ---- Stage and EventGame ----

		static void Stage()
		{
			MainObject();
			// The tutorial starts before the stage manager, whose Start may already begin a tutorial.
			GameObject tutorial = Obj("Tutorial", null);
			GameObject root = Obj("Stage", null);
			StageModeManager manager = root.AddComponent<StageModeManager>();
			// Score and the time gauge come before Board, which wires the score and gives the
			// block template the gauge. Board must run before BuildTutorial, which reads
			// manager.blockManager.
			manager.timeGauge = Add<TimeGauge>("TimeGauge", root, false);
			manager.score = Add<Score>("Score", root);
			manager.blockManager = Board(root, manager);

			manager.talkEvent = Add<TalkEvent>("TalkEvent", root);
			manager.talkEvent.stageModeManager = manager;
			manager.talkEvent.indexOriginal = Add<TalkEventIndex>("Talk", manager.talkEvent);
			// The talk template's OK button sends Next to the TalkEvent object.
			manager.talkEvent.indexOriginal.okButton = Button("OK", manager.talkEvent.indexOriginal, manager.talkEvent.gameObject, "Next");
			// The mission window must exist before the second colour icon and the second mission
			// icon set, which hang under it.
			manager.missionWindow = Window<MissionWindow>("MissionWindow", root);
			manager.tutorial = BuildTutorial(tutorial, manager);

			manager.resultWindow = Result(root, manager);
			manager.socialWindow = Window("SocialWindow", root);
			manager.lastStageClearWindow = Window("LastStageClearWindow", root);
			manager.newRecordWindow = Window("NewRecordWindow", root);
			manager.itemGetWindow = Window("ItemGetWindow", root, false);
			Add<UISprite>("GetItemSprite", manager.itemGetWindow);
			Add<UILabel>("GetItemName", manager.itemGetWindow);
			Add<UILabel>("GetPowerText", manager.itemGetWindow);
			TouchMessage getItem = Button("OK", manager.itemGetWindow, root, "GetDiamond");
			// OK sends GetDiamond to root and also Close to the item window itself.
			getItem.sendObjects.Add(new TouchMessage.SendObject { sendObject = manager.itemGetWindow.gameObject, methodName = "Close" });

			manager.menuWindow = Window("MenuWindow", root, false);
			Button("Menu", root, root, "OpenMenuWindow");
			Button("Resume", manager.menuWindow, root, "StopFinishWindowClose");
			// The menu's Map button has no target or method of its own and is only added to
			// backButtons.
			manager.backButtons.Add(Button("Map", manager.menuWindow, null));

			BuyWindow buyWindow = MoneyBuyWindow(root);
			BuyDiamondWindow exchange = ExchangeWindow(root, root);
			manager.diamondShopWindow = DiamondShopWindow(root, buyWindow);
			manager.continueWindow = Window("ContinueWindow", root, false);
			Button("Continue", manager.continueWindow, root, "Continue");
			Button("GiveUp", manager.continueWindow, root, "Stalemate");
			// The continue labels and diamondLabel are fields on the manager, found under the
			// continue window.
			Place(manager, manager.continueWindow, "restContinueLabel", "continueYesLabel", "continueNoLabel", "diamondLabel");
			Place(manager, manager.newRecordWindow, "newRecordLabel");
			// The continue ticket is bought with money through the store window, with item id
			// continueticket and success method BuySccessContinueTicket.
			manager.continueTicketBuyButton = MoneyBuyButton("BuyMovePlus", manager.continueWindow.gameObject, buyWindow, "continueticket", "BuySccessContinueTicket", "ムーブプラス", "MovePlus");
			// Closing a purchase resumes play that the shop paused.
			exchange.window.transform.FindChild("No").GetComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = root, methodName = "StopFinishWindowClose" });
			exchange.buyCloseMethodList.Add(Call(manager, "StopFinishWindowClose"));
			// Life is made with Obj, not Button, so its collider is added on the next line. Its
			// purchase passes onClickFlag true.
			manager.lifeBuyButton = ExchangeButton(Obj("Life", root), BuyDiamondButton.ItemType.LifeUp, exchange, true);
			manager.lifeBuyButton.gameObject.AddComponent<BoxCollider>();

			manager.hammerObject = Obj("HammerGroup", root);
			TouchMessage hammer = Button("Hammer", manager.hammerObject, root, "OnClickHammerButton");
			// The hammer button carries both the tap to OnClickHammerButton and the Hammer
			// purchase. Its collider, added by Button, is read back as hammerCollider.
			manager.hammerIcon = ExchangeButton(hammer.gameObject, BuyDiamondButton.ItemType.Hammer, exchange, false);
			manager.hammerCollider = hammer.GetComponent<BoxCollider>();
			manager.hammerSprite = Add<UISprite>("HammerSprite", manager.hammerObject);
			manager.hammerBreathMove = manager.hammerSprite.gameObject.AddComponent<BreathMove>();
			TouchMessage rainbow = Button("Rainbow", root, root, "OnClickRainbowButton");
			manager.rainbowButton = ExchangeButton(rainbow.gameObject, BuyDiamondButton.ItemType.Rainbow, exchange, false);
			// rainbowSprite holds the BreathMove on the sprite, not the UISprite.
			manager.rainbowSprite = Add<UISprite>("RainbowSprite", rainbow).gameObject.AddComponent<BreathMove>();

			manager.colorIconOriginal = ColorIcon("ColorIcon", root);
			manager.colorIconOriginal2 = ColorIcon("ColorIcon2", manager.missionWindow.gameObject);
			// For the first set, the manager is both the holder of the fields and the parent of
			// the icons.
			MissionIcons(manager, manager, "");
			MissionIcons(manager, manager.missionWindow, "2");
			manager.turnEndSprite = Add<UISprite>("TurnEnd", root, false);
			manager.gameOverSprite = Add<UISprite>("GameOver", root, false);
			manager.continueFillter = Add<UISprite>("ContinueFilter", root, false);
			// SpeedUp's Button has no target or method; the SpeedUpButton component is added to
			// the same object.
			Button("SpeedUp", root, null).gameObject.AddComponent<SpeedUpButton>();
			manager.appButton = Obj("AppButton", root, false);
			manager.ad = Obj("Ad", root, false);
		}

		/// <summary>The board, 9 x 9 cells of the block template; a successful swap spends a move and a
		/// settled board checks for a clear, then for game over.</summary>
		static BlockManager Board(GameObject root, StageModeManager manager)
		{
			BlockManager board = Add<BlockManager>("Board", root);
			board.spriteNames = new List<string> { "red", "yellow", "green", "blue", "purple" };
			// Each colour gets one material named after it and one zero count, so the three lists
			// stay the same length, five.
			foreach (string colour in board.spriteNames)
			{
				board.particleMaterials.Add(new Material { name = colour });
				board.colorReleaseCounts.Add(0);
			}
			board.plateSpriteNames = new List<string> { "plate_1", "plate_2" };
			// Each name must be a public BlockEffect field of BlockManager, or GetField returns
			// null and SetValue throws.
			foreach (string effect in new[] { "rainbowBlockEffect", "damageEffect", "lineXReleaseEffect", "lineYReleaseEffect", "nineReleaseEffect", "timeBombBlockEffect" })
				typeof(BlockManager).GetField(effect).SetValue(board, Add<BlockEffect>(effect, board));
			Wire(board, "score", manager.score);
			board.swapSuccessCallMethodList.Add(Call(manager, "RestTouchDecrement"));
			board.comboFinishCallMethodList.Add(Call(manager, "CheckClear"));
			board.comboFinishCallMethodList.Add(Call(manager, "CheckGameOver"));

			board.hintMark = Add<UISprite>("hintMark", board, false);
			board.hintMark.spriteName = "hint";
			// The block template gets the board and time gauge directly, plus a danger sprite
			// whose BreathMoveColor starts disabled.
			Block block = Add<Block>("Block", board, false);
			block.blockManager = board;
			block.timeGauge = manager.timeGauge;
			block.danger = Add<UISprite>("danger", block);
			block.dangerMoveColor = block.danger.gameObject.AddComponent<BreathMoveColor>();
			block.dangerMoveColor.enabled = false;
			block.unitEffectManager = Add<UnitEffectManager>("unitEffectManager", block);
			board.blockBase = block;
			return board;
		}

		static Tutorial BuildTutorial(GameObject go, StageModeManager manager)
		{
			// This is built on the Tutorial object that Stage creates first. Fingers holds three
			// sprites, all named Finger.
			Tutorial tutorial = go.AddComponent<Tutorial>();
			tutorial.stageModeManager = manager;
			tutorial.blockManager = manager.blockManager;
			tutorial.messageWindow = Window("TutorialMessage", tutorial.gameObject, false);
			tutorial.fingers = Obj("Fingers", tutorial.gameObject, false);
			for (int i = 0; i < 3; i++) tutorial.fingerList.Add(Add<UISprite>("Finger", tutorial.fingers));
			return tutorial;
		}

		static ResultWindow Result(GameObject root, StageModeManager manager)
		{
			ResultWindow result = Add<ResultWindow>("ResultWindow", root);
			result.score = manager.score;
			result.window = Add<Window>("Window", result);
			result.retryButton = Button("Retry", result.window, root, "Retry");
			// Retry and Map, which sends StageBack, are the buttons kept in resultEndButtonList.
			manager.resultEndButtonList.Add(result.retryButton.gameObject);
			manager.resultEndButtonList.Add(Button("Map", result.window, root, "StageBack").gameObject);
			// The record labels fill fields on the manager, and the score label fills a field on
			// the result.
			Place(manager, result.window, "recordLabel", "bestRecordLabel");
			Place(result, result.window, "scoreLabel");
			// The logos wait unseen; the result fades in the one it shows.
			manager.clearLogo = Logo("ClearLogo", result, "logo_clear");
			manager.gameOverLogo = Logo("GameOverLogo", result, "logo_gameover");

			StarManager stars = Add<StarManager>("Stars", result.window);
			stars.starBase = Add<StarBase>("StarBase", stars);
			stars.newStarBase = Add<StarBase>("NewStarBase", stars, false);
			// Both star templates get their manager and a child sprite named star.
			foreach (StarBase star in new[] { stars.starBase, stars.newStarBase })
			{
				star.starManager = stars;
				star.star = Add<UISprite>("star", star);
				star.star.spriteName = "star";
			}
			stars.starFrame = Obj("StarFrame", stars.gameObject);
			stars.starFrameBase = Add<UISprite>("StarFrameBase", stars);
			manager.starManager = stars;
			return result;
		}

		static UISprite Logo(string name, Component parent, string spriteName)
		{
			UISprite logo = Add<UISprite>(name, parent);
			logo.spriteName = spriteName;
			logo.alpha = 0;
			return logo;
		}

		/// <summary>A set of mission icons (blocks, plates, enemies, score) with their counts inside them:
		/// the stage's own, and the second set that the mission window lists.</summary>
		static void MissionIcons(StageModeManager manager, Component parent, string set)
		{
			foreach (string icon in new[] { "clearBlockA", "clearBlockB", "clearBlockC", "plateIcon", "enemyIcon", "restScoreRoot" })
			{
				// Place must fill the field before GetField reads it. A name that is not a public
				// field of StageModeManager makes GetField return null and the read throw.
				Place(manager, parent, icon + set);
				GameObject go = (GameObject)typeof(StageModeManager).GetField(icon + set).GetValue(manager);
				// clearBlockA gives clearBlockARestLabel, and plateIcon gives plateRestLabel. With
				// set "2" this becomes plateRestLabel2. The score root instead gets restScoreLabel
				// and restScoreLabelMax.
				string label = icon.StartsWith("clearBlock") ? icon + "RestLabel" : icon.Replace("Icon", "RestLabel");
				if (icon == "restScoreRoot") Place(manager, go.transform, "restScoreLabel" + set, "restScoreLabelMax" + set);
				else Place(manager, go.transform, label + set);
				// UpdateMission lists an icon as it turns on; the score root it lists by search.
				go.SetActive(icon == "restScoreRoot");
			}
		}

		/// <summary>A mission icon template: the colour's sprite and the count left.</summary>
		static GameObject ColorIcon(string name, GameObject root)
		{
			GameObject icon = Obj(name, root, false);
			Add<UISprite>("Sprite", icon);
			Add<UILabel>("Label", icon);
			return icon;
		}
	}
}
