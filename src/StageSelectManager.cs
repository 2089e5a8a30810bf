/*
 * Drives the stage select screen. On Start it clones template stage icons into stacked blocks for
 * the current world, stretches the camera drag collider over them and moves the drag camera to the
 * selected stage's icon. After that, Update refreshes the life timer, the diamond count and the
 * play lock countdown from SaveData every frame. Button callbacks change the world number or world
 * mode, open the ready window for the selected stage, toggle start items in
 * BlockManager.startCreateBlocks and load the game scene after the heart animation. Static flags
 * (ReadyWindowStartOpen, autoNextStageOpen, firstFlag) keep their values across scene loads, so
 * other code can set them before this scene starts. When SetNextStageMotion has been called, Start
 * begins the chain InitNextStageMotion → PlayStageParticle → SetNextStageReadyWindow, which grants
 * unlock rewards and then opens the ready window.
 */
using System.Collections.Generic;
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// ステージセレクト画面を管理するスクリプト
/// </summary>
public class StageSelectManager : MonoBehaviour {

    #region 定数
    #endregion

    #region 変数

    #region 開始ウィンドウ開く
    /// <summary>
    /// Static, so it can be set while another scene is active. Update reads it once, clears it and
    /// opens the ready window only when chancePoint is above zero; otherwise the request is
    /// dropped.
    /// </summary>
    public static bool ReadyWindowStartOpen = false;
    #endregion

    /// <summary>
    /// Scratch vector used by StartDragCamera to read, change and write back the collider scale.
    /// </summary>
    private Vector3 vecTemp;                                    //ベクトル値一時保存
    public UISprite background;                                 //背景スプライト

    public UISprite backButton;

    /// <summary>
    /// InitLoginBonus activates this window on every Start if it is inactive.
    /// </summary>
    public LoginBonus loginBonusWindow;

	//----------カメラドラック関係----------
	public UIDraggableCamera dragCamera;						//カメラドラック操作用スクリプト
	/// <summary>
	/// StartDragCamera stretches this collider's scale so the drag area covers the screen width and
	/// every block of cloned icons.
	/// </summary>
	public UIDragCamera cameraDragCollider;						//カメラドラックコライダー
    //--------------------

    #region ライフ系
    public UILabel restLifeText;                                //残りライフテキスト
    /// <summary>
    /// Holds "mm:ss" while life is below the raised cap, and empty at or above it (see UpdateLife).
    /// </summary>
    public UILabel timerLabel;                                  //ライフ回復時間テキスト
    /// <summary>
    /// Also used by Play and Play2 as the fallback when no life is left, but only while it is
    /// active in the hierarchy.
    /// </summary>
    public BuyDiamondButton lifePointBuyButton;                 //ダイヤで買うライフボタン
    public MessageWindow shopWindow;                            //ショップウィンドウ
    /// <summary>
    /// Each shop list may hold several labels showing the same value; UpdateShop writes to every
    /// entry, so an empty list just shows nothing.
    /// </summary>
    public List<UILabel> shopLifeText;                          //残りライフテキスト
    public List<UILabel> shopHammerText;                        //ハンマー残り数テキスト
    public List<UILabel> shopContinueText;                      //コンテニュー残り数テキスト
    public List<UILabel> shopRainbowText;                        //レインボー残り数テキスト
    public List<UILabel> shopLifeLimitPlusText;                 //ライフ回復上限増加残り数テキスト
    public List<UILabel> shopSlowText;                          //スロー残り数テキスト
    public List<UILabel> shopBombText;                          //爆弾残り数テキスト
    public List<UILabel> shopCrossText;                         //クロス残り数テキスト
    /// <summary>
    /// Only reached through OpenDiamondShopWindow, which sets its openFlag.
    /// </summary>
    public MessageWindow diamondShopWindow;                     //ダイヤショップウィンドウ
    #endregion

    #region ステージアイコン系
    /// <summary>
    /// Templates for one block of icons. InitStageIcon clones each one once per block, stacking the
    /// blocks copyOffsetY apart, and then deactivates the templates.
    /// </summary>
    public List<StageIcon> stageIcons;                          //ステージアイコンリスト
    /// <summary>
    /// Receives the clones in creation order (block by block, template by template). When it starts
    /// empty, the stage with number n in this world sits at index (n - 1) % StageMax, which
    /// InitNextStageMotion and PlayStageParticle rely on.
    /// </summary>
    public List<StageIcon> stageIconsAll;                       //ステージアイコンリスト全体
    /// <summary>
    /// Vertical spacing between cloned blocks. StartDragCamera also uses it to size the drag
    /// collider.
    /// </summary>
    public float copyOffsetY;                                   //ステージ生成時のY値オフセット
    #endregion

    #region ボタン関連
    /// <summary>
    /// InitStageIcon deactivates both world buttons at the edges. SetNextWorld and SetPrevWorld
    /// destroy their BoxColliders when pressed.
    /// </summary>
    public GameObject nextWorldButton;                          //進むワールドボタン
    public GameObject prevWorldButton;                          //戻るワールドボタン
    #endregion

    #region ReadyWindow系
    /// <summary>
    /// OpenReadyWindow and UseItem look up its item slots by the child paths
    /// "Panel/DraggablePanel/&lt;Item&gt;Block".
    /// </summary>
    public MessageWindow readyWindow;                           //開始メッセージウィンドウ
    public Heart heart;                                         //ハート画像
    public GameObject treasureWindow;                           //宝箱ウィンドウ
    public UISprite treasureSprite;                             //宝箱画像
    public UISprite treasureItem;                               //宝箱中身アイテム画像
    public UILabel treasureNum;                                 //宝箱中身数量

    /// <summary>
    /// Scratch references shared by checkItemLock and UseItem. Each checkItemLock call overwrites
    /// them, so they only ever point at the last item slot processed.
    /// </summary>
    private GameObject checkSprite;                             //チェック画像

    public UISprite star1;                                      //スター画像
    public UISprite star2;                                      //スター画像
    public UISprite star3;                                      //スター画像
    public UILabel mission;                                     //ミッションテキスト

    private UILabel titleLabel;                                 //アイテムテキスト
    private UISprite itemSprite;                                //アイテム画像
    private UISprite lockSprite;                                //ロック画像
    #endregion

    #region 次ステージ開いた時のモーション系
    /// <summary>
    /// Shown while a world change or the unlock animation is running, and hidden again in
    /// SetNextStageReadyWindow.
    /// </summary>
    public GameObject animeFilter;
    /// <summary>
    /// Static request flag set by SetNextStageMotion and cleared by InitNextStageMotion, so the
    /// unlock animation plays once per request.
    /// </summary>
    private static bool autoNextStageOpen;
    public ParticleSystem stageParticle;
    #endregion

    #region アンロックウィンドウ系
    public MessageWindow unlockWindow;                          //ロック解除時メッセージウィンドウ
    #endregion

    #region ダイヤ系
    public UILabel diamondNum;                                  //ダイヤ数
    #endregion

    #region ステージスター数
    public UILabel stageStarNum;                                 //ステージスター数
    #endregion

    #region プレイロック系
    /// <summary>
    /// Activated by OpenReadyWindow when the selected Normal stage is past playLockStage and the
    /// star threshold is not met. It is passed to heart.PlayAnimation and hidden by UpdatePlayLock
    /// when the timer runs out.
    /// </summary>
    public GameObject playLock;
    public MessageWindow playLockWindow;
    /// <summary>
    /// True while a play lock countdown is armed. It stops UpdatePlayLock from resetting the timer
    /// on every frame.
    /// </summary>
    public bool playLockTimerflg;
    #endregion

    /// <summary>
    /// Also used as a case label in CheckUnlock. Selecting exactly this stage in Normal mode during
    /// the unlock chain shows the special-stage window, and no item is granted.
    /// </summary>
    public const int difficultUnlockStage = 50;                 //極みステージ解放ステージ
    /// <summary>
    /// Added to playLockStage each time the star threshold lifts the lock, except for the first
    /// step, which jumps to playLockStageSecond instead.
    /// </summary>
    public const int eventUnlockStage = 15;                 //極みステージ解放ステージ

    /// <summary>
    /// Stages per world. The world index is a stage count divided by this, and clone names are
    /// offset by StageMax * world number.
    /// </summary>
    public const int StageMax = 100;                            //1ワールドステージ上限 .
    /// <summary>
    /// ステージ解放条件
    /// </summary>
    private const int UNLOCK_RAINBOW_BLOCK = 20; //レインボーブロック
    /// <summary>
    /// checkItemLock and UseItem compare these with stageStars.Count + 1; CheckUnlock matches them
    /// against the exact stage number. For example, the bomb slot unlocks once stageStars holds 4
    /// entries (4 + 1 &gt;= 5).
    /// </summary>
    private const int UNLOCK_SLOW_BLOCK = 25;   //スローブロック
    private const int UNLOCK_BOMB_BLOCK = 5;    //爆弾ブロック
    private const int UNLOCK_CROSS_BLOCK = 10;  //クロスブロック
    #endregion

    /// <summary>
    /// Starts true, and each mode-switch callback sets it back to true. While true, StartDragCamera
    /// moves the selection to the last starred stage.
    /// </summary>
    public static bool firstFlag = true;

    #region 初期化関数
    /// <summary>
    /// 初期化関数
    /// </summary>
    void Awake()
    {
        // Without MainManager, Awake skips sprite translation, mediation and BGM setup, but Start
        // still runs.
        if (MainManager.instance == null)
        {
            return;
        }
        //テキストのスプライト、フォントを設定
        MainManager.instance.AllSpriteTranslationJapanese(true, false);


        Cross.MediationManager.On();

        MainManager.instance.SetBGM(MainManager.BgmType.BgmMap);
    }

    // Use this for initialization
    void Start () {
        // Order matters: StartDragCamera uses stageIconsAll.Count and finds a cloned icon by name,
        // and InitNextStageMotion indexes stageIconsAll, so the icons must be cloned first.
        InitStageIcon();
		StartDragCamera ();
        InitLife();
        InitNextStageMotion();
        InitDiamond();
        InitLoginBonus();
        // A countdown armed on an earlier visit is still running.
        playLockTimerflg = SaveData.instance.data.playLockTimer > 0;
	}
    #endregion


    /// <summary>
    /// Only writes the result to the log.
    /// </summary>
    private void SetScoreSuccess(bool result)
    {
        Debug.Log("AAAAAAA5_" + result);
    }

    #region フレーム更新関数
    /// <summary>
    /// フレーム更新関数
    /// </summary>
    void Update () {
        // All three refreshes run every frame, whether or not any window is open.
        UpdateLife();               //ライフ更新
        UpdateDiamond();            //ダイヤ更新
        UpdatePlayLock();

        if (ReadyWindowStartOpen)
        {
            // Cleared before the life check, so a request made with zero life is discarded rather
            // than kept for later.
            ReadyWindowStartOpen = false;
            if (SaveData.instance.data.chancePoint > 0)
            {
                OpenReadyWindow(false);
            }
        }
    }
    #endregion

    #region ドラッグカメラ関数
    /// <summary>
    /// ドラッグカメラ開始関数
    /// </summary>
    private void StartDragCamera()
    {
        if (firstFlag)
        {
	        // Example: a stars count of 12 selects stage 11, whose icon is named "011".
	        WorldManager.SetStageNumber( WorldManager.GetStageStarsCount() - 1 );
	        firstFlag = false;
        }

		vecTemp = cameraDragCollider.transform.localScale;		//コライダー値取得
		// The drag area is made 1.5 screen widths wide, in pixels.
		vecTemp.x = Screen.width * 1.5f;						//横値を設定
		// Height grows by copyOffsetY * templates * (clones / StageMax). With 10 templates, offset
		// 300 and 50 clones: 300 * 10 * 0.5 = 1500 is added to the existing y scale.
		vecTemp.y += (copyOffsetY * (stageIcons.Count * (stageIconsAll.Count / (float)StageMax)));				//縦値を設定
		cameraDragCollider.transform.localScale = vecTemp;      //コライダー値反映

		//ステージ番号が000のゲームオブジェクトを取得
		GameObject stage = GameObject.Find(WorldManager.GetStageNumber().ToString("000"));
		if(stage == null)
		{
			return;
		}
		//----------ドラックカメラのターゲットとポジション設定初期化----------
		Vector3 pos = dragCamera.transform.localPosition;						//ドラックカメラのローカルポジション値取得
		// Only y is moved, so the camera's x and z from the scene are kept.
		pos.y = stage.transform.localPosition.y;                                //ドラックカメラのローカルY値をステージ番号に応じたY値に設定
		dragCamera.transform.localPosition = pos;                               //ドラックカメラのローカルポジション値反映
		//--------------------------
	}
    /// <summary>
    /// カメラターゲットのステージアイコンを受け取り、カメラターゲットのステージを数値で取得
    /// </summary>
    /// <param name="index"></param>
    private void SetCameraTargetIcon( string index )
    {
        // Expects an icon name of digits, such as "023", which parses to stage 23. A non-numeric
        // string makes int.Parse throw.
        WorldManager.SetStageNumber( int.Parse( index ) );
    }
    #endregion

    #region ライフ系関数
    /// <summary>
    /// ライフ初期化
    /// </summary>
    private void InitLife()
    {
    }

    /// <summary>
    /// ライフ更新
    /// </summary>
    private void UpdateLife()
    {
		// addChanceTimer is split into minutes and seconds after truncation. For example, 125.7
		// gives "02:05". Minutes do not wrap, so 3600 gives "60:00".
		string time =
			"" + ((int)SaveData.instance.data.addChanceTimer / 60).ToString("00") + ":" +
			((int)SaveData.instance.data.addChanceTimer % 60).ToString("00");
        // chanceMax is the base life cap, raised by addChance. At or above the cap, the refill
        // timer is blanked and only any surplus above chanceMax is shown as "+n".
        if (SaveData.chanceMax + SaveData.instance.data.addChance <= SaveData.instance.data.chancePoint)
        {
            timerLabel.text = string.Empty;
            // Example with chanceMax 5 and addChance 2: at chancePoint 9 the cap of 7 is reached
            // and the label shows "+4". At 6 the timer is shown instead.
            if (SaveData.instance.data.chancePoint > SaveData.chanceMax)
            {
                restLifeText.text = "+" + (SaveData.instance.data.chancePoint - SaveData.chanceMax);
            }
            else
            {
                restLifeText.text = string.Empty;
            }
        }
        else
        {
            restLifeText.text = string.Empty;
            timerLabel.text = time;
        }
    }
    /// <summary>
    /// ライフをダイヤで購入するウィンドウを開くボタンのコールバック
    /// </summary>
    public void OpenLifePointBuyWindow()
    {
        // Delegates to the button, which owns the purchase window.
        lifePointBuyButton.OpenBuyWindow();
    }

    /// <summary>
    /// ポーションを購入するウィンドウを開くボタンのコールバック
    /// </summary>
    private void OpenShopWindow()
    {
        shopWindow.openFlag = true;
    }
    private void OpenDiamondShopWindow()
    {
        diamondShopWindow.openFlag = true;
    }
    /// <summary>
    /// ポーション購入ウィンドウ更新
    /// </summary>
    private void UpdateShop()
    {
        // Uses the same surplus-over-chanceMax rule as UpdateLife, but writes a single space
        // instead of an empty string when there is no surplus.
        for (int i = 0; i < shopLifeText.Count; i++)
        {
            if (SaveData.instance.data.chancePoint > SaveData.chanceMax) 
			{
                shopLifeText[i].text = "+" + (SaveData.instance.data.chancePoint - SaveData.chanceMax);//購入ウィンドウのライフ残り数更新
            }
            else
            {
                shopLifeText[i].text = " ";//購入ウィンドウのライフ残り数更新
            }
        }
        for (int i = 0; i < shopHammerText.Count; i++)
        {
            shopHammerText[i].text = "x" + SaveData.instance.data.hammerPoint;//購入ウィンドウのハンマー残り数更新
        }
        for (int i = 0; i < shopContinueText.Count; i++)
        {
            shopContinueText[i].text = "x" + SaveData.instance.data.continuePoint;//購入ウィンドウのコンテニュー残り数更新
        }
        for (int i = 0; i < shopRainbowText.Count; i++)
        {
            shopRainbowText[i].text = "x" + SaveData.instance.data.rainbowPoint;//購入ウィンドウのレインボー残り数更新
        }
        for (int i = 0; i < shopLifeLimitPlusText.Count; i++)
        {
            // Shows the raised life cap itself (chanceMax + addChance), not a count of remaining
            // items.
            shopLifeLimitPlusText[i].text = "x" + (SaveData.chanceMax+ SaveData.instance.data.addChance);//購入ウィンドウのライフ回復上限増加数更新
        }
        for (int i = 0; i < shopSlowText.Count; i++)
        {
            shopSlowText[i].text = "x" + (SaveData.instance.data.slowPoint);//購入ウィンドウのブロック減少無効残り数更新
        }
        for (int i = 0; i < shopBombText.Count; i++)
        {
            shopBombText[i].text = "x" + (SaveData.instance.data.bombPoint);//購入ウィンドウの爆弾残り数更新
        }
        for (int i = 0; i < shopCrossText.Count; i++)
        {
            shopCrossText[i].text = "x" + (SaveData.instance.data.crossPoint);//購入ウィンドウのクロス残り数更新
        }
    }
    #endregion

    #region ステージアイコン生成関数
    /// <summary>
    /// ステージアイコン生成
    /// </summary>
    private void InitStageIcon()
    {
        //----------ワールド設定関係----------
        if (WorldManager.GetWorldNumber() < 0)                                      //ワールド番号が0未満だったら(一番最初に入るとき)
        {
            // Example: 150 stars counted gives world 1 (150 / 100).
            WorldManager.SetWorldNumber(WorldManager.GetStageStarsCount() / StageMax);  //ワールド番号をクリアしているステージ数をStageMaxで割った商を反映
            // Once everything is starred and the count is an exact multiple, such as 200 of 200,
            // the quotient 2 would point past the last world, so it is stepped back to 1.
            if (WorldManager.GetStageStarsCount() >= WorldManager.GetStageTotal() && WorldManager.GetStageStarsCount() % StageMax == 0)     //もし、クリアしているステージ数がステージ数上限かつStageMaxで割ったあまりが0だったら
            {
                WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);                                     //ワールド番号を1つ下げる
            }
        }
        // Clamps any negative world number to 0 and hides the previous-world button on the first
        // world.
        if (WorldManager.GetWorldNumber() <= 0)                                    //反映したワールド番号が0以下だったら
        {
            WorldManager.SetWorldNumber(0);                                         //ワールド番号を0にする。
            if (prevWorldButton.activeSelf)                                         //もし、ワールドを下げるボタンが表示されていたら
            {
                prevWorldButton.SetActive(false);                                       //抑え
            }
        }
        // The next button is hidden when this world is not fully starred (count < (world + 1) *
        // 100), or when no later world exists. (total - 1) / 100 is the last world index: a total
        // of 250 gives 2, so from world 2 the next one, 3, is hidden.
        if (WorldManager.GetStageStarsCount() < (WorldManager.GetWorldNumber() + 1) * StageMax || WorldManager.GetWorldNumber() + 1 > (WorldManager.GetStageTotal() - 1) / StageMax) //クリアしたステージ数が現在のワールド上限以下だったらor現在のワールド番号の次の番号がステージ総数を上限で割ったあまり以上だったら。
        {
            if (nextWorldButton.activeSelf)                                             //もし次ボタンが表示されている状態だったら
            {
                nextWorldButton.SetActive(false);                                       //抑え。
            }
        }
        //--------------------

        //ワールドごとのステージ上限値を取得。ステージ上限値を最大値で初期化。
        int maxStageNum = StageMax;

        //もし、ステージ総数(.csでの値)が現在のワールド上限の場合
        if (WorldManager.GetStageTotal() < StageMax * (WorldManager.GetWorldNumber() + 1))
        {
            //ステージ上限総数を取得
            maxStageNum = WorldManager.GetStageTotal() % StageMax;                    //(全ステージ数 / 現在のワールド上限(つまりStage MAxの数))の余りをステージ上限総数に設定
        }

        //----------デバッグ出力----------
        Debug.Log("ステージトータル" + WorldManager.GetStageTotal());                          //ステージ総数
        // Integer division, so a partial last world is not counted here.
        Debug.Log("ワールドトータル" + WorldManager.GetStageTotal() / StageMax);               //全ワールド上限総数
        Debug.Log("ワールドナンバー" + WorldManager.GetWorldNumber());                        //ワールドナンバー
        Debug.Log("スタートータル" + WorldManager.GetStageStarsCount());                      //現在クリアしているステージ総数
        Debug.Log("ワールドステージトータル" + maxStageNum);                                  //現在のワールドのステージ総数
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            Debug.Log("通常ステージ");
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            Debug.Log("極みステージ");
        }
        //----------------------------------------

        //各ワールド上限分のステージを作成。
        for (int j = 0; j < ((maxStageNum - 1) / stageIcons.Count + 1); ++j)                 //ワールドステージ数文くリカエシ 1ワールドステージ数は現在のワールドステージトータル
        {
            for (int i = 0; i < stageIcons.Count; ++i)                                      //inside1周分くりかえし
            {

                //ステージアイコンを全ての子として生成(あるのは基本のみのはず?)
                StageIcon stageIcon = (Instantiate(stageIcons[i].gameObject) as GameObject).GetComponent<StageIcon>();

                // Each clone copies its template's parent and scale, so it is laid out in the same
                // panel.
                stageIcon.transform.parent = stageIcons[i].transform.parent;                                            //親オブジェクト設定
                stageIcon.transform.localScale = stageIcons[i].transform.localScale;                                    //サイズ設定
                // Block j is raised by j * copyOffsetY above its template's position.
                stageIcon.transform.localPosition = stageIcons[i].transform.localPosition + Vector3.up * j * copyOffsetY;//座標設定
                // Example: block 2, template 3 (i = 3), 10 templates, world 1 gives 2*10 + 3 + 1 +
                // 100 = 124, so the name is "124". Name lookups and int.Parse in
                // SetCameraTargetIcon depend on this format.
                stageIcon.name = ((j * stageIcons.Count) + i + 1 + (StageMax * WorldManager.GetWorldNumber())).ToString("000");    //オブジェクト名設定
                // Init runs after the name is set, so the icon can rely on its stage name.
                stageIcon.Init();                                                                                                    //初期化
                stageIconsAll.Add(stageIcon);                                                                           //アイコンリストに追加
            }
        }

        //生成元のゲームオブジェクトは非表示にする
        for (int i = 0; i < stageIcons.Count; ++i)
        {
            // The templates stay in stageIcons as the layout source but are hidden, so only the
            // clones are shown.
            stageIcons[i].gameObject.SetActive(false);                              //抑え。
        }
		
		//背景画像取得
		background.spriteName = WorldManager.GetBackgroundSpriteName();
    }
    #endregion

    #region 各ワールドボタン関数
    /// <summary>
    /// 次ワールドボタンに設定されるコールバック関数
    /// </summary>
    void SetNextWorld()
    {
        // Destroying the colliders on both world buttons stops any further presses on this screen.
        Destroy(nextWorldButton.GetComponent<BoxCollider>());                   //Box消しとく。
        Destroy(prevWorldButton.GetComponent<BoxCollider>());                   //Box消しとく。
        // Nothing bounds the number here; the edge buttons were already hidden in InitStageIcon.
        WorldManager.SetWorldNumber( WorldManager.GetWorldNumber() + 1 );       //ワールド番号を+1する
    }

    /// <summary>
    /// 前ワールドボタンに設定されるコールバック関数
    /// </summary>
    void SetPrevWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        // これ以上押せなくする
        Destroy(nextWorldButton.GetComponent<BoxCollider>());                   //Box消しとく。
        Destroy(prevWorldButton.GetComponent<BoxCollider>());                   //Box消しとく。
        WorldManager.SetWorldNumber( WorldManager.GetWorldNumber() - 1 );       //ワールド番号を-1する
    }


    /// <summary>
    /// 極みステージに行くボタン設定されるコールバック関数
    /// </summary>
    void SetDifficultWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        // これ以上押せなくする
        Destroy(nextWorldButton.GetComponent<BoxCollider>());                   //Box消しとく。
        Destroy(prevWorldButton.GetComponent<BoxCollider>());                   //Box消しとく。
        // 極みステージからとってくるので、極み以外なら、極みにする、極みなら通常にする。
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            WorldManager.worldMode = WorldManager.Mode.Difficult;
        }
        else
        {
            WorldManager.worldMode = WorldManager.Mode.Normal;
        }
        // Makes the next StartDragCamera reselect the last starred stage in the new mode.
        firstFlag = true;
    }

    /// <summary>
    /// Each weekday or event setter shows the filter, sets one fixed WorldManager mode and resets
    /// firstFlag. None of them touches the world number or the button colliders.
    /// </summary>
    void SetSundayWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Saturday_Sunday;
        firstFlag = true;
    }

    void SetMondayWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Monday;
        firstFlag = true;
    }

    void SetTuesdayWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Tuesday;
        firstFlag = true;
    }

    void SetWednesdayWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Wednesday;
        firstFlag = true;
    }

    void SetThursdayWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Thursday;
        firstFlag = true;
    }

    void SetFridayWorld()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Friday;
        firstFlag = true;
    }

    void SetEvent1World()
    {
        // 遷移先のワールドが開いたときに、遷移ワールドの最終ステージへカメラが移動する。
        // 押したら最終ステージがあるのがおかしいので、押した時に動くのをなくす。
        // 少し暗くしといて押したことがわかるようにしとく。
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        WorldManager.worldMode = WorldManager.Mode.Event1;
        firstFlag = true;
    }

    #endregion

    #region 開始メッセージウィンドウ開く関数
    /// <summary>
    /// 開始メッセージウィンドウを開く関数
    /// </summary>
    public void OpenReadyWindow(bool clearFlag)
    {
        //開始メッセージウィンドウ開くフラグ
        readyWindow.openFlag = true;

        //----------ステージスター数表示----------
        //スター1～3有無
        star1.enabled = false;
        // The window is reused for every stage, so all three stars are cleared before the selected
        // stage's rating is applied.
        star2.enabled = false;
        star3.enabled = false;
        //option
        if (SaveData.instance.data.stageStars.Count >= WorldManager.GetStageNumber())                           //ステージスター数リストが現在のステージ番号より上だったら
        {
            // stageStars is indexed from 0 while stage numbers start at 1; the Count check
            // guarantees that index stage - 1 exists. goto falls through, so 3 enables all three
            // stars, while a value outside 1 to 3 leaves them all hidden.
            switch (SaveData.instance.data.stageStars[WorldManager.GetStageNumber() - 1])                       //ステージナンバーのステージを取得してswitch開始
            {
                case 3:
                    star3.enabled = true;                                                                       //星3表示
                    goto case 2;
                case 2:
                    star2.enabled = true;                                                                       //星2表示
                    goto case 1;
                case 1:
                    star1.enabled = true;                                                                       //星1表示
                    break;
            }
        }
        //--------------------

        //----------ステージ解放条件チェック----------
        checkItemLock(readyWindow.transform.FindChild("Panel/DraggablePanel/RainbowBlock").gameObject, UNLOCK_RAINBOW_BLOCK, SaveData.instance.data.rainbowPoint, BlockManager.Type.SameColorRelease);	//レインボーブロック
        // Each call refreshes one item slot independently; the shared scratch fields end up
        // pointing at the cross slot.
        checkItemLock(readyWindow.transform.FindChild("Panel/DraggablePanel/SlowBlock").gameObject, UNLOCK_SLOW_BLOCK, SaveData.instance.data.slowPoint, BlockManager.Type.Slow);                       //スローブロック
        checkItemLock(readyWindow.transform.FindChild("Panel/DraggablePanel/BombBlock").gameObject, UNLOCK_BOMB_BLOCK, SaveData.instance.data.bombPoint, BlockManager.Type.Bomb);                      //爆弾ブロック
        checkItemLock(readyWindow.transform.FindChild("Panel/DraggablePanel/CrossBlock").gameObject, UNLOCK_CROSS_BLOCK, SaveData.instance.data.crossPoint, BlockManager.Type.CrossRelease);       //クロスブロック

		//----------ステージロック解除条件チェック----------
		int stageNum = WorldManager.GetStageNumber();//ステージナンバー取得
        // The play lock applies only in Normal mode and only to stages numbered above
        // playLockStage.
        bool playLockFlag = stageNum > SaveData.instance.data.playLockStage && WorldManager.worldMode == WorldManager.Mode.Normal;
        if (playLockFlag)
        {
            int stars = 0;
            // Total stars over every entry in stageStars, compared with the threshold below.
            for (int i = 0; i < SaveData.instance.data.stageStars.Count; i++)
            {
                stars += SaveData.instance.data.stageStars[i];
            }
            // Star threshold for lifting the play lock is playLockStage * playLockStageUnlockStar,
            // truncated to int. For example, a lock at 35 needs (int)94.49 = 94 stars and a lock at
            // 50 needs (int)134.99 = 134. The lock window text shows the same threshold.
            if (stars >= (int)(SaveData.instance.data.playLockStage * SaveData.playLockStageUnlockStar))
            {
                // Meeting the threshold lifts the lock for this window and moves the lock point
                // forward: to playLockStageSecond the first time, then by eventUnlockStage (15)
                // each time after that.
                playLockFlag = false;
                if(SaveData.instance.data.playLockStage == SaveData.playLockStageStart)
                {
                    SaveData.instance.data.playLockStage = SaveData.playLockStageSecond;
                }
                else
                {
                    SaveData.instance.data.playLockStage += eventUnlockStage;
                }
                // The countdown is reset to InitLockTime whenever the lock point advances.
                SaveData.instance.data.playLockTimer = SaveData.InitLockTime;
                // Reports the lift to a remote endpoint with the device id, the number of
                // stageStars entries, a fixed category value and the app version; Start() begins
                // the request.
                JsonOperation json = JsonManager.Create(
                    "http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction",
                    "device_id", Global.deviceId,
                    "action_state01", "" + SaveData.instance.data.stageStars.Count,
                    "action_category", "8",
                    "app_ver", Post.AppVer
                    );
                json.Start();
            }
        }
        // The lock overlay follows the final flag, so it is hidden when the stage is not past the
        // lock point or the threshold was just met.
        playLock.gameObject.SetActive(playLockFlag);

        //極みステージは宝箱
        if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            if (!treasureWindow.activeSelf)
            {
                treasureWindow.SetActive(true);
            }
            // With clearFlag set, the treasure frame "frame_6_6" is centred and the item and count
            // are hidden. Otherwise "frame_6_5" is shifted to x = -64 and the item and count are
            // shown beside it.
            if (clearFlag)
            {
                treasureSprite.spriteName = "frame_6_6";
                treasureSprite.transform.localPosition = Vector3.zero;
                if (treasureItem.gameObject.activeSelf)
                {
                    treasureItem.gameObject.SetActive(false);
                }
                if (treasureNum.gameObject.activeSelf)
                {
                    treasureNum.gameObject.SetActive(false);
                }
            }
            else
            {
                treasureSprite.spriteName = "frame_6_5";
                Vector3 vec = Vector3.zero;
                vec.x = -64;
                treasureSprite.transform.localPosition = vec;
                if (!treasureItem.gameObject.activeSelf)
                {
                    treasureItem.gameObject.SetActive(true);
                }
                if (!treasureNum.gameObject.activeSelf)
                {
                    treasureNum.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // In every mode except Difficult, the treasure window is hidden.
            if (treasureWindow.activeSelf)
            {
                treasureWindow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// ステージ解放条件チェック
    /// </summary>
    /// <param name="itemObject">チェックするアイテムのゲームオブジェクト格納</param>
    /// <param name="unlockStageNum">解放条件ステージ</param>
    /// <param name="itemNum">アイテム個数</param>
    /// <param name="itemNo">アイテムタイプ</param>
    void checkItemLock(GameObject itemObject, int unlockStageNum, int itemNum, BlockManager.Type itemNo)
    {
        //アイテム数テキスト
        titleLabel = itemObject.transform.FindChild("Title").transform.GetComponent<UILabel>();
        //メインアイテム画像
        itemSprite = itemObject.transform.FindChild("Sprite").GetComponent<UISprite>();
        //ロック画像
        lockSprite = itemObject.transform.FindChild("Lock").GetComponent<UISprite>();
        //チェック画像
        checkSprite = itemObject.transform.FindChild("Check").gameObject;
        //if文に入る条件はクリアしている度数が解放ステージ以上場合と、極み。
        if (SaveData.instance.data.stageStars.Count + 1 >= unlockStageNum || WorldManager.worldMode != WorldManager.Mode.Normal )
        {
            //アイテム数
            titleLabel.text = "x" + itemNum;
            //不透明度
            itemSprite.alpha = 256;
            //ロック画像が表示されていた場合、非表示にする
            if (lockSprite.gameObject.activeSelf)
            {
                // The unlocked branch applies when stageStars.Count + 1 reaches the threshold, or
                // in any mode other than Normal. For example, the cross slot (10) unlocks with 9
                // entries.
                lockSprite.gameObject.SetActive(false);
            }

            // 再プレイしたときに持ち歩き予定のロック
            // アイテム数が保持しているアイテム数以下ならブロックリストからは削除
            // アイテム数が保持しているアイテム数以上ならブロックリストには入れるが、チェックを消していく
            if (itemNum <= 0)
            {
                // When the item is unlocked but none are owned, the type is removed from
                // startCreateBlocks and its check is hidden, so it is not carried into play. When
                // some are owned, the list and check are left as UseItem last set them.
                BlockManager.startCreateBlocks.Remove(itemNo);
                if (checkSprite.gameObject.activeSelf)
                {
                    checkSprite.gameObject.SetActive(false);
                }
            }
        }
        else //if文に入らなかったのはクリアしたステージ度数が解放条件以下の場合
        {
            //アイテム数を指している箇所を空欄にする
            titleLabel.text = " ";
            //不透明度
            itemSprite.alpha = 0.3f;
            //ロック画像が表示されていない場合表示する
            if (!lockSprite.gameObject.activeSelf)
            {
                // A locked slot is dimmed, shows its lock, has its count blanked and is always
                // removed from startCreateBlocks.
                lockSprite.gameObject.SetActive(true);
            }
            //持ち歩く間だけ。解放条件つき。ブロックリストから削除
            BlockManager.startCreateBlocks.Remove(itemNo);
            //チェック画像削除
            if (checkSprite.gameObject.activeSelf)
            {
                checkSprite.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region プレイ関数
    /// <summary>
    /// プレイ関数
    /// </summary>
    void Play()
    {
        if (SaveData.instance.data.chancePoint > 0)
        {
            // Passes this object, the name "PlayStage" and the play lock overlay to the heart
            // animation. With zero life, the buy window opens only if its button is active in the
            // hierarchy; otherwise nothing happens.
            heart.PlayAnimation(gameObject, "PlayStage", playLock);
        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }
    void Play2()
    {
        if (SaveData.instance.data.chancePoint > 0)
        {
            // Same as Play, but names "PlayEvent", so the event scene is loaded instead.
            heart.PlayAnimation(gameObject, "PlayEvent", playLock);
        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }
    /// <summary>
    /// Loads the scene named "Stage" through SceneManager2.
    /// </summary>
    void PlayStage()
    {
        // 二重押し防止でワールドから抜けるときはonClickからBoxColliderを消してる
        SceneManager2.instance.Load("Stage");
    }
    /// <summary>
    /// Loads the scene named "EventGame" through SceneManager2.
    /// </summary>
    void PlayEvent()
    {
        // 二重押し防止でワールドから抜けるときはonClickからBoxColliderを消してる
        SceneManager2.instance.Load("EventGame");
    }
    #endregion

    #region 使用するアイテムのコールバック関数
    /// <summary>
    /// 使用するアイテムのコールバック
    /// </summary>
    /// <param name="itemName"></param>
    private void UseItem(string itemName)
    {
        // Stays 0 unless a BlockManager.Type name equals itemName.
        int itemNo = 0;
        int itemCount = 0;
        BuyDiamondButton itemObj = null;
        checkSprite = null;

        //使用するアイテムの番号を取得
        for (int i = 0; i < 42; i++)
        {
            //アイテムの番号が一致したら
            if (((BlockManager.Type)i).ToString() == itemName)
            {
                // Compares itemName with the enum name of each value 0 to 41; if several match,
                // the last one wins.
                itemNo = i;
            }
        }

        // Each case first repeats the Normal-mode unlock check from checkItemLock and returns
        // without changing anything while the item is locked.
        switch ((BlockManager.Type)itemNo)//アイテムの番号取得して
        {
            case BlockManager.Type.SameColorRelease:							//レインボーブロックだったら
                //もし、ステージクリア数が選択ステージ未満の場合
				if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_RAINBOW_BLOCK && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;//現処理抜けて帰る
                }
                itemCount = SaveData.instance.data.rainbowPoint;                                                                                          //レインボーブロックの所持数を取得
                itemObj = readyWindow.transform.FindChild("Panel/DraggablePanel/RainbowBlock").transform.GetComponent<BuyDiamondButton>();			//該当ステージのレインボーブロックオブジェクトを取得
                break;
            case BlockManager.Type.Slow:										//スローブロック
                //もし、ステージクリア数が選択ステージ未満の場合
				if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_SLOW_BLOCK && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;//現処理抜けて帰る
                }
                itemCount = SaveData.instance.data.slowPoint;                                                                                             //スローブロックの所持数を取得
                itemObj = readyWindow.transform.FindChild("Panel/DraggablePanel/SlowBlock").transform.GetComponent<BuyDiamondButton>();				//該当ステージのスローブロックオブジェクトを取得
                break;
            case BlockManager.Type.Bomb:										//爆弾ブロック
                //もし、ステージクリア数が選択ステージ未満の場合
				if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_BOMB_BLOCK && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;//現処理抜けて帰る
                }
                itemCount = SaveData.instance.data.bombPoint;                                                                                             //爆弾ブロックの所持数を取得
                itemObj = readyWindow.transform.FindChild("Panel/DraggablePanel/BombBlock").transform.GetComponent<BuyDiamondButton>();				//該当ステージの爆弾ブロックオブジェクトを取得
                break;
            case BlockManager.Type.CrossRelease:								//クロスブロック
                //もし、ステージクリア数が選択ステージ未満の場合
                if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_CROSS_BLOCK && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;//現処理抜けて帰る
                }
                itemCount = SaveData.instance.data.crossPoint;                                                                                            //クロスブロックの所持数を取得
                itemObj = readyWindow.transform.FindChild("Panel/DraggablePanel/CrossBlock").transform.GetComponent<BuyDiamondButton>();				//該当ステージのクロスブロックオブジェクトを取得
                break;
        }

        // The check image is looked up again on the chosen slot, replacing whatever checkSprite
        // held before.
        checkSprite = itemObj.transform.FindChild("Check").gameObject;                                                                      //アイテムオブジェクトのチェック画像のオブジェクト取得

        //アイテムの個数が0より大きかったら
        if (itemCount > 0)
        {
            //チェックが表示されていない状態だったら
            if (!checkSprite.activeSelf)
            {
                //チェック画像がアクティブでなかったらアクティブにする。
                if (!checkSprite.gameObject.activeSelf)
                {
                    checkSprite.gameObject.SetActive(true);
                }
                // Removing before adding keeps the list from gaining a second entry for a type
                // that is already there, and places the type at the end of the list.
                BlockManager.startCreateBlocks.Remove((BlockManager.Type)itemNo);           //ブロックリストから削除
                //ブロックリストに再度追加(元の場所からすでに削除)
                BlockManager.startCreateBlocks.Add((BlockManager.Type)itemNo);              //ブロックリストに追加
            }
            else
            {	//チェックが表示されていたら
                if (checkSprite.gameObject.activeSelf)
                {
                    // A second press on a checked item unchecks it and takes it out of the start
                    // list.
                    checkSprite.gameObject.SetActive(false);                                //チェック画像を非表示
                }
                BlockManager.startCreateBlocks.Remove((BlockManager.Type)itemNo);           //ブロックリストから削除
            }
        }
        else																		//アイテムの個数が0だったら
        {
            // With none in stock, pressing the item opens its purchase window instead of toggling
            // it.
            itemObj.OpenBuyWindow();                                                    //購入ウィンドウ解放
        }
    }
    #endregion

    #region 次ステージ開いた時のモーション関数
    /// <summary>
    /// Runs only after SetNextStageMotion. It makes the selected stage's icon look locked again,
    /// then animates the lock away.
    /// </summary>
    private void InitNextStageMotion()
    {
        if (!autoNextStageOpen)
        {
            return;//autoNextStageOpenがfalse(つまり初期値で呼ばれた場合¬は返す)
        }
        // Cleared at once, so a later Start of this scene does not replay the animation.
        autoNextStageOpen = false;
        int nextStage = WorldManager.GetStageNumber();//ステージナンバー取得
        // Example: stage 123 maps to index 22, the 23rd clone of world 1.
        StageIcon stageIcon = stageIconsAll[(nextStage - 1) % StageMax];//ステージアイコンリストから取得
        if (!stageIcon.lockIcon.gameObject.activeSelf)//ロックアイコン非表示状態だったら。
        {
            stageIcon.lockIcon.gameObject.SetActive(true);//ロックアイコンを表示する
        }
        if (stageIcon.sprite.gameObject.activeSelf) //ステージスプライトが表示されていたら。
        {
            stageIcon.sprite.gameObject.SetActive(false);//ステージスプライトを非表示にする
        }
        if (!animeFilter.activeSelf)//背景がなんかカチャカチャする奴が暗くなるから表示してなかったら表示する
        {
            animeFilter.SetActive(true);//表示
        }
        // After a 0.5 s delay the lock spins 720° over 1 s; its completion calls PlayStageParticle
        // at about 1.5 s.
        iTween.RotateTo(stageIcon.lockIcon.gameObject, iTween.Hash(//アイコンが上に登っていくアニメーション
            "z", 720,                           //720度
            "time", 1.0f,   //1秒かけて
            "delay", 0.5f,  //0.5秒待ってから
            "oncomplete", "PlayStageParticle",  //終わったらPlayStageParticleを呼び出す
            "oncompletetarget", gameObject      //ゲームオブジェクト
            ));
        // Runs alongside the spin: the lock shrinks to zero over 1.5 s and finishes at about 2.0
        // s, after the particle has already started.
        iTween.ScaleTo(stageIcon.lockIcon.gameObject, iTween.Hash(//アイコンが消えるアニメーション
            "x", 0,             //大きさをx:0
            "y", 0,             //y:0
            "z", 0,             //z:0にして
            "time", 1.5f,   //1.5秒かけて
            "delay", 0.5f   //0.5秒待ってから
            ));
    }
	
	#region stage開く時の開いた感演出
    private void PlayStageParticle()//プレイステージパーティクル発動
    {
        int nextStage = WorldManager.GetStageNumber();//ステージナンバー取得
        // Uses the same index rule as InitNextStageMotion, so both act on the same icon.
        StageIcon stageIcon = stageIconsAll[(nextStage - 1) % StageMax];//ステージアイコンリストから取得

        stageParticle.transform.localPosition = stageIcon.transform.localPosition;//パーティクルの位置番号とステージナンバーのステージの位置番号を合わせる
        stageParticle.Play();//パーティクル再生

        if (!stageIcon.sprite.gameObject.activeSelf)//ステージアイコン非表示状態だったら
        {
            stageIcon.sprite.gameObject.SetActive(true);//ステージアイコル表示
        }

        // The scale is read before it is zeroed; otherwise the tween would grow the sprite back to
        // zero.
        Vector3 vec = stageIcon.sprite.transform.localScale;//ステージナンバーのステージアイコンの拡大縮小値を取得
        stageIcon.sprite.transform.localScale = Vector3.zero;//拡大縮小値を0に
        // The sprite bounces from zero to its original scale over 1.5 s, and the completion
        // callback continues the chain.
        iTween.ScaleTo(stageIcon.sprite.gameObject, iTween.Hash(//ステージアイコンを表示するアニメーション
            "x", vec.x,         //大きさをアイコンの大きさにして
            "y", vec.y,         //y:0
            "z", vec.z,         //z:0にして
            "time", 1.5f,       //1.5秒かけて
            "oncomplete", "SetNextStageReadyWindow",    //終わったらSetNextStageReadyWindow呼び出す
            "oncompletetarget", gameObject,             //ゲームオブジェクト
            "easetype", iTween.EaseType.easeOutBounce   //跳ねる感じで動かす
            ));
    }
    private void SetNextStageReadyWindow()//セットネクストステージ準備ウィンドウ発動
    {
        // The filter is hidden before the ready window opens, so it does not darken the window.
        if (animeFilter.activeSelf)//背景がなんかカチャカチャする奴が表示されていたら
        {
            animeFilter.SetActive(false);//非表示
        }
        // Rewards are granted before the window opens, so the item slots it builds already reflect
        // the new counts.
        CheckUnlock();
        OpenReadyWindow(false);//開始メッセージウィンドウ表示
    }
	#endregion

    /// <summary>
    /// Static, so it can be called before this scene loads; the request is read on the next Start.
    /// </summary>
    public static void SetNextStageMotion()
    {
        autoNextStageOpen = true;//ステージ開く感演出bool
    }
    #endregion

    #region アンロックウィンドウ表示関数
    /// <summary>
    /// アンロックウィンドウ表示関数
    /// </summary>
    /// <param name="unlockItemSpriteName">アンロックアイテムスプライト名</param>
    /// <param name="unlockItemItemName">アンロックアイテム名</param>
    /// <param name="unlockPowerText">能力テキスト</param>
    public void OpenUnlockWindow(string unlockItemSpriteName, string unlockItemItemName, string unlockPowerText)
    {
        // All three children are filled in before Open, so the window never shows stale text.
        unlockWindow.transform.FindChild("UnlockItemSprite").GetComponent<UISprite>().spriteName = unlockItemSpriteName;            //アイテム画像を設定
        unlockWindow.transform.FindChild("UnlockItemName").GetComponent<UILabel>().text = unlockItemItemName;                       //アイテム名前設定
        unlockWindow.transform.FindChild("UnlockPowerText").GetComponent<UILabel>().text = unlockPowerText;                         //アイテム機能テキスト設定
        unlockWindow.Open();                                                                                                        //ウィンドウ表示
    }

    /// <summary>
    /// Checks the currently selected stage number. It only acts in Normal mode and on an exact
    /// match with an unlock stage.
    /// </summary>
    public void CheckUnlock()
    {
        if (WorldManager.worldMode != WorldManager.Mode.Normal)
        {
			return;//通常ステージではない場合return
        }
        int stageNum = WorldManager.GetStageNumber();//ステージナンバー保存
        string text = string.Empty;
        string itemName = string.Empty;
        // Example: stage 5 adds one bomb block and shows its unlock window. Stage 50 shows only
        // the special-stage window. Any other stage grants nothing.
        switch (stageNum)
        {
            case UNLOCK_RAINBOW_BLOCK://レインボーブロック解除時
                // "JP" picks the Japanese texts; every other country value gets English.
                if (Global.country == "JP")
                {
                    itemName = "レインボーブロック";
                    text = "一種類のブロックを全て消します";
                }
                else
                {
                    itemName = "RainbowBlock";
                    text = "I turn off all the blocks of one type";
                }
                SaveData.instance.data.rainbowPoint += 1;                                   //セーブデータのレインボーブロック所持数+1
                OpenUnlockWindow("block_19_1", itemName, text);        //ウィンドウ開く条件判定
                break;
            case UNLOCK_SLOW_BLOCK://スローブロック解除時
                if (Global.country == "JP")
                {
                    itemName = "スローブロック";
                    text = "スローになりMovesが減らなくなります";
                }
                else
                {
                    itemName = "SlowBlock";
                    text = "Moves will not reduce it becomes slow";
                }
                SaveData.instance.data.slowPoint += 1;                                      //セーブデータのスローブロック所持数+1
                OpenUnlockWindow("block_21_1", itemName, text);                  //ウィンドウ開く条件判定
                break;
            case UNLOCK_BOMB_BLOCK://爆弾ブロック解除時
                if (Global.country == "JP")
                {
                    itemName = "爆弾ブロック";
                    text = "消えると周りのブロックを巻き込みます";
                }
                else
                {
                    itemName = "BombBlock";
                    text = "The inclusion of the block around it disappears";

                }
                SaveData.instance.data.bombPoint += 1;                                      //セーブデータの爆弾ブロック所持数+1
                OpenUnlockWindow("block_16_1", itemName, text);                  //ウィンドウ開く条件判定
                break;
            case UNLOCK_CROSS_BLOCK://クロスブロック解除時
                if (Global.country == "JP")
                {
                    itemName = "クロスブロック";
                    text = "十字にブロックを破壊します";
                }
                else
                {
                    itemName = "CrossBlock";
                    text = "I will destroy the block to cross";
                }
                SaveData.instance.data.crossPoint += 1;                                     //セーブデータのクロスブロック所持数+1
                OpenUnlockWindow("block_14_1", itemName, text);                //ウィンドウ開く条件判定
                break;
            case difficultUnlockStage:
                if (Global.country == "JP")
                {
                    itemName = "スペシャルステージ開放！";
                    text = "クリア報酬のある\nスペシャルステージが開放されました！";
                }
                else
                {
                    itemName = "Special Stage open!";
                    text = "Special stage with a \n clear reward has been unlocked!";
                }
                OpenUnlockWindow("stage_icon_2", itemName, text);                //ウィンドウ開く条件判定
                break;
        }

        // Sent for every Normal-mode stage, even when no case matched, so listeners refresh after
        // any possible grant.
        NGUITools.Broadcast("Refresh");
    }
    #endregion

    #region ダイヤ表示関数
    private void InitDiamond()
    {
        // The star total is set once at Start and is not refreshed per frame, unlike diamondNum.
        stageStarNum.text = WorldManager.getStageStarsNum().ToString();
    }
    /// <summary>
    /// ダイヤ表示関数
    /// </summary>
    private void UpdateDiamond()
    {
        // Rewritten every frame, so purchases made on this screen show up at once.
        diamondNum.text = SaveData.instance.data.diamondPoint.ToString();//ダイヤ数表示更新
    }
    #endregion

    #region ランキングランクボタン押したときの表示系
    private void SetRankingToStage()
    {
        // Only sets RankingManager's static flag, for that code to read.
        RankingManager.stageSelectToRankingFlag = true;
    }
    #endregion

    #region ログインボーナス初期化
    private void InitLoginBonus()
    {
        // Activated on every Start; what the window then shows is up to LoginBonus.
        if (!loginBonusWindow.gameObject.activeSelf)
        {
            loginBonusWindow.gameObject.SetActive(true);
        }
    }
    #endregion

    #region 時間制限プレイロック
    void UpdatePlayLock()
    {
        // Runs only while the lock window's openFlag is set.
        if (playLockWindow.openFlag)
        {
            // A negative timer with no armed countdown starts a new one of playLockTime. The flag
            // stops it from restarting on later frames.
            if(SaveData.instance.data.playLockTimer < 0 && !playLockTimerflg){
                SaveData.instance.data.playLockTimer = SaveData.playLockTime;
                playLockTimerflg = true;
            }

            // The lock countdown is formatted as hours, minutes and seconds. For example, 86400
            // gives "24:00:00" and 3661 gives "01:01:01"; the hours wrap modulo 60.
            string time = ((int)(SaveData.instance.data.playLockTimer / 60 / 60) % 60).ToString("00") + ":" + ((int)(SaveData.instance.data.playLockTimer / 60) % 60).ToString("00") + ":" + ((int)SaveData.instance.data.playLockTimer % 60).ToString("00");
            // The text is rebuilt every frame, using NGUI colour tags. The star line shows the
            // current total against the same threshold that OpenReadyWindow uses.
            if (Global.country == "JP")
            {
                playLockWindow.text = "[FF0000]ステージをアンロック！[FFFFFF]" + "\n" + "\n" + "[FFFF00]時間でアンロック[FFFFFF]" + "\n" + time + "\n" + "\n" + "[FFFF00]スターでアンロック[FFFFFF]"+ "\n" + WorldManager.getStageStarsNum() + "/" + (int)(SaveData.instance.data.playLockStage * SaveData.playLockStageUnlockStar) + "\n" + "\n" + "[FFFF00]たまごでアンロック[FFFFFF]";
            }
            else
            {
                playLockWindow.text = "[FF0000]Stage unlock！[FFFFFF]" + "\n" + "\n" + "[FFFF00]Unlock time[FFFFFF]" + "\n" + time + "\n" + "\n" + "[FFFF00]Unlock stars[FFFFFF]"+ "\n" + WorldManager.getStageStarsNum() + "/" + (int)(SaveData.instance.data.playLockStage * SaveData.playLockStageUnlockStar) + "\n" + "\n" + "[FFFF00]UnlockEgg[FFFFFF]";
            }

            // At zero or below, the countdown is disarmed, the lock overlay is hidden and the
            // window's openFlag is cleared, which ends these updates until it is opened again.
            if (SaveData.instance.data.playLockTimer <= 0)
            {
                playLockTimerflg = false;
                if (playLock.gameObject.activeSelf)
                {
                    playLock.gameObject.SetActive(false);
                }
                if (playLockWindow.openFlag)
                {
                    playLockWindow.openFlag = false;
                }
            }
        }
    }
    #endregion
}
