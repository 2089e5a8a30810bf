/*
 * Runs one play of a puzzle stage. Start reads the stage's move, score, time and color goals from
 * WorldManager stage data, and each frame after that refreshes the goal icons, counters and item
 * buttons and checks the clear and game-over conditions. A clear opens a talk event whose finish
 * callback, OpenClear, scores the stage, saves stars, advances the stage number and opens the
 * result window. Running out of moves or time instead plays a turn-end animation and offers a
 * continue. The hammer and rainbow items hold the board with blockManager.stopFlag while armed,
 * and the inherited resultFlag keeps clear, game over and input from overlapping.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross.Android.Analytics;

/// <summary>
/// Derives from GameManager, which supplies the blockManager, timeGauge, score, resultWindow and
/// resultFlag members used throughout.
/// </summary>
public class StageModeManager : GameManager
{
	/// <summary>
	/// Static so it survives the scene reload. SaveStarData sets it on a first clear that is not
	/// the last stage, and Retry or StageBack clear it again after playing the next-stage motion on
	/// stage select.
	/// </summary>
	static bool firstClearFlag = false;

	const string message1Jp = "もう移動できません！！";
	const string message1En = "Can not be moved!!";
	const string message2Jp = "本当に終わりますか？";
	const string message2En = "Do you really over?";

	/// <summary>
	/// Set by OpenGameOverWindow. While it is true, Update stops the board and calls OpenGameOver
	/// on every frame, and Retry sends the player to stage select instead of replaying.
	/// </summary>
	public bool gameoverFlag = false;

	public TalkEvent talkEvent;//アニメーション終了時の演出メソッドでオープンに使用
	public MissionWindow missionWindow;//アニメーション終了時の演出メソッドでオープンに使用
	public Tutorial tutorial;

	/// <summary>
	/// Grows by Time.deltaTime on every Update, paused or not, and is reported in whole seconds in
	/// the clear and game-over history requests.
	/// </summary>
	float playTime;//プレイ時間
	/// <summary>
	/// Stays false until RestTouchDecrement first runs, so a timed stage's gauge does not start
	/// before the first counted move.
	/// </summary>
	bool timeSwapStart;
	int starTotal;
	int prevStarTotal;

	public MessageWindow socialWindow;

	public MessageWindow lastStageClearWindow;
	public MessageWindow newRecordWindow;
	public UILabel newRecordLabel;
	public UILabel recordLabel;
	public UILabel bestRecordLabel;

	/// <summary>
	/// Divisor in SetRecordChangeSpeed. The count-up step is the score over 60, so the record label
	/// reaches the score in about 60 frames.
	/// </summary>
	const float RecordTime = 60f;//アニメーションの時間

	float dispRecord = 0f;//演出用
	/// <summary>
	/// Bonus per unused move at clear; for example, 4 moves left adds 12000 before stars are
	/// judged.
	/// </summary>
	int PlusPoint = 3000;//残りタッチ数の加算スコア
	/// <summary>
	/// Added to dispRecord on each Update call and not scaled by time; it is never below 1.
	/// </summary>
	float recordChangeSpeed = 1f;//1秒あたりの上昇量

	bool recordAnimeFlag = false;//レコードアニメ中か
	const float NewRecordDispDelay = 1f;//NEW文字の差し押さえ時間
	float newRecordDispTimer = 0f;//演出開始からの時間
	bool newStar = false;//星が増えたかどうか
	bool newCat = false;//猫が増えたかどうか

	public UISprite turnEndSprite;
	public UISprite continueFillter;//コンテニュー中に表示するフィルター
	Vector3 turnEndSpriteDefaultScale;

	bool continueAnimationFlag = false;//ターン終了演出中か

	public UISprite gameOverSprite;
	Vector3 gameOverSpriteDefaultScale;

	bool gameOverAnimationFlag = false;//ゲームオーバー演出中か

	public GameObject appButton;

	//誘導アイコン
	public float layoutWidth;
	public float layoutLeftPos;

	//消すブロック個数
	public GameObject clearBlockA;
	public UILabel clearBlockARestLabel;
	public GameObject clearBlockB;
	public UILabel clearBlockBRestLabel;
	public GameObject clearBlockC;
	public UILabel clearBlockCRestLabel;

	//プレートの数
	public GameObject plateIcon;
	public UILabel plateRestLabel;

	//敵の数
	public GameObject enemyIcon;
	public UILabel enemyRestLabel;

	//色の数
	public GameObject colorIconOriginal;
	/// <summary>
	/// Mission icons currently shown, in the order they became needed. CheckClear treats an empty
	/// list as the goals being met, and each icon's index sets its x position.
	/// </summary>
	List<GameObject> missionList = new List<GameObject>();
	List<GameObject> colorIcons = new List<GameObject>();
	List<UILabel> colorRestLabels = new List<UILabel>();
	/// <summary>
	/// One target count per block color, read from stage data, with one entry for each blockManager
	/// sprite name. UpdateMission subtracts the released count to get what is left.
	/// </summary>
	[HideInInspector]
	public List<int> colorRestTotals = new List<int>();//各色の残りブロック数

	//目標スコア
	public GameObject restScoreRoot;
	public UILabel restScoreLabel;
	public UILabel restScoreLabelMax;
	/// <summary>
	/// Score target from stage data; 0 means the stage has no score goal.
	/// </summary>
	public int restScoreMax = 0;

	public UILabel restScoreLabelBig;

	public UILabel plusScoreLabel;
	Vector3 defaultScale;
	//パーティクル
	public ParticleSystem scoreParticle;

	//誘導アイコン（S1～S3用）
	public float layoutWidth2;
	public float layoutLeftPos2;

	//消すブロック個数
	public GameObject clearBlockA2;
	public UILabel clearBlockARestLabel2;
	public GameObject clearBlockB2;
	public UILabel clearBlockBRestLabel2;
	public GameObject clearBlockC2;
	public UILabel clearBlockCRestLabel2;

	//プレートの数
	public GameObject plateIcon2;
	public UILabel plateRestLabel2;

	//敵の数
	public GameObject enemyIcon2;
	public UILabel enemyRestLabel2;

	//色の数
	public GameObject colorIconOriginal2;
	List<GameObject> missionList2 = new List<GameObject>();
	List<GameObject> colorIcons2 = new List<GameObject>();
	List<UILabel> colorRestLabels2 = new List<UILabel>();
	[HideInInspector]
	public List<int> colorRestTotals2 = new List<int>();//各色の残りブロック数

	//目標スコア
	public GameObject restScoreRoot2;
	public UILabel restScoreLabel2;
	public UILabel restScoreLabelMax2;
	public int restScoreMax2 = 0;

	public UILabel restScoreLabelBig2;

	public UILabel plusScoreLabel2;
	Vector3 defaultScale2;

	//ステージ最大手数
	public int restTouchTotal = 0;
	public UILabel restTouchLabel;
	/// <summary>
	/// Backing value of restTouch; write through restTouch so the label stays in step.
	/// </summary>
	public int restTouchValue = 0;

	/// <summary>
	/// Snapshot of restTouch taken in CheckClear and sent as the remaining moves in the clear
	/// history request.
	/// </summary>
	public int restTouchClear;

	#region 分析系
	public AnalyticsPageView analyticsPageView;
	#endregion

	Vector3 vecTemp;

	public List<TouchMessage> backButtons;

	/// <summary>
	/// Set as soon as Retry starts a scene load, so repeated taps cannot load twice.
	/// </summary>
	bool retryFlag;

	public UILabel stageNumberText;

	/// <summary>
	/// Incremented in Continue and reported in both the clear and the game-over history requests.
	/// </summary>
	int continueCount = 0;

	public MessageWindow continueWindow;
	public UILabel restContinueLabel;
	public UILabel continueYesLabel;
	public UILabel continueNoLabel;
	public UILabel diamondLabel;
	public BuyButton continueTicketBuyButton;

	public StarManager starManager;
	public List<UILabel> shopDiamondList;
	public MessageWindow diamondShopWindow;

	public List<GameObject> resultEndButtonList = new List<GameObject>();
	public List<CallMethod> clearCallMethodList = new List<CallMethod>();

	void Awake()
	{
		#region 分析系
		// Reads the stage number before the fallback below replaces a non-positive one with 3.
		InitAnalytics();
		#endregion

		//2014/12/25 装飾_タイトルロゴを表示
		MainManager.instance.AllSpriteTranslationJapanese(true,false);

		//2015/05/08 ステージ番号が無い場合
		if(WorldManager.GetStageNumber() <= 0)
		{
			// Start reads stage data at row stage number minus 1, so a non-positive number is
			// replaced here.
			WorldManager.SetStageNumber(3);
		}

		//ゲーム中BGM再生
		MainManager.instance.SetBGM(MainManager.BgmType.BgmGame);
	}

	// Use this for initialization
	void Start ()
	{
		// The Init calls run before the talk event opens. InitRestTouch must come before any
		// turn-end or game-over animation, because it captures the default scales those animations
		// return to and sets up the time gauge that UpdateTimer reads.
		Init();
		//残りタッチがあるステージ
		InitRestTouch();
		//戻るボタンの遷移先設定
		InitBackButton();
		//ステージ数表示
		InitStageNumber();
		//ライフ数表示
		InitLife();
		//リザルト準備
		InitResult();
		//ハンマー準備
		InitHammer();
		//目標ブロック
		InitMission();
		//目標ブロック（S1～S3用）
		InitMission2();
		//2016/02/01 広告ボタンを表示する
		InitAd();

		// CloseLevelUpAnime compares this copy with the last stage; it is taken before OpenClear
		// can advance WorldManager's stage number.
		stageNo = WorldManager.GetStageNumber();//ステージ数を確保する
		InitMstCat(ref mst_cat, stageNo);

		//アニメーション終了時の演出
		talkEvent.finishCallMethods.Add(missionWindow.Open);
		talkEvent.finishCallMethods.Add(tutorial.Init);

		// Opening the talk event starts the stage intro. When it finishes, the two callbacks above
		// open the mission window and start the tutorial.
		talkEvent.gameObject.SetActive(true);
		talkEvent.Open(false);
		gameoverFlag = false;
		Cross.MediationManager.Off();

	}

	public Mst_Cat mst_cat;
	int stageNo;
	#region 保存系
	/// <summary>
	/// Loads the cat master row for the stage from the local database into mst_cat. It returns
	/// without touching mst_cat for an endless event outside Pc mode, and leaves mst_cat unchanged
	/// when the database accessor or its manager is null.
	/// </summary>
	public static void InitMstCat(ref Mst_Cat mst_cat, int stageNumber)
	{
		if(WorldManager.worldMode != WorldManager.Mode.Pc)
			if(StageData.EndlessEventFlag)
				return;

		if(SaveData.instance.oRMAccessMst != null)
			if(SaveData.instance.oRMAccessMst.dbManager != null)
				mst_cat = SaveData.instance.oRMAccessMst.GetMstCatStageCondition(stageNumber);
	}

	/// <summary>
	/// Tests up to three conditions in a chain. The first is always checked; the second only if the
	/// first passed and its pattern is above -1; the third the same way after the second. A pattern
	/// of -1 ends the chain with the result so far, and any failing condition makes the result
	/// false.
	/// </summary>
	public static bool CheckConditionAll(Mst_Cat mst_cat, List<int> comparedList)
	{
		bool check = false;
		check = CheckCondition(mst_cat.condition_patterns1, mst_cat.condition_patterns1_value, comparedList);
		if(check && mst_cat.condition_patterns2 > -1)
		{
			check = CheckCondition(mst_cat.condition_patterns2, mst_cat.condition_patterns2_value, comparedList);
			if(check && mst_cat.condition_patterns3 > -1)
			{
				check = CheckCondition(mst_cat.condition_patterns3, mst_cat.condition_patterns3_value, comparedList);
			}
		}
		return check;
	}

	/// <summary>
	/// Pattern 1 always passes. Pattern 2 passes when the value is at most comparedList[1], the
	/// list index being patterns - 1; for example, a value of 3 with 5 moves left passes. Any other
	/// pattern fails.
	/// </summary>
	public static bool CheckCondition(int patterns, int patterns_value, List<int> comparedList)
	{
		bool checkCondition = false;
		switch(patterns)
		{
			case 1://常時グレード上昇
				checkCondition = true;
				break;

			case 2://指定値以下
				checkCondition = patterns_value <= comparedList[patterns - 1];
				break;
		}
		return checkCondition;
	}

	/// <summary>
	/// Index 1 holds the remaining moves for pattern 2 in CheckCondition. Index 0 only fills the
	/// slot, since pattern 1 reads no entry.
	/// </summary>
	List<int> GetComparedList()
	{
		return new List<int> { 0, restTouch };
	}
	#endregion

	void Update ()
	{
		// Order within the frame matters. The timer can start the clear or game-over path before
		// the mission icons are refreshed, and UpdateRecord advances the result count-up.
		base.Update();

		UpdateTimer();
		//タイマー分離
		UpdateMission();
		UpdateMission2();

		UpdateContinue();
		UpdateLife();
		UpdateHammer();
		UpdateRainbow();
		UpdateDiamond();

		UpdateRestTouch();

		UpdateRecord();

		//IOS審査用
		if(gameoverFlag == true)
		{
			blockManager.stopFlag = true;
			// OpenGameOver only closes the continue window and sets gameOverStartFalg; the
			// game-over animation itself runs when GameOverAnimation is called.
			OpenGameOver();
		}
	}

	void LateUpdate()
	{
		// Runs after all Update calls, so end buttons that were shown earlier in the frame are
		// hidden again while newStar or newCat is still set.
		UpdateLevelUpAnime();
	}

	///<summary>制限時間のカウントダウン</summary>
	void UpdateTimer()
	{
		//カウントスタート
		if(timeGauge.maxTime > 0
		   && !resultFlag
		   && timeGauge.stop //一時停止中
		   && !blockManager.stopFlag //ブロックが消しアニメ中(ハンマーアイテム対応時はここでリザルトを開かないので有効)
		   && timeSwapStart
		   )
		{
			// Unpauses the gauge once play has started, no result is pending and the board is not
			// busy. A busy board keeps the gauge stopped until its animation ends.
			timeGauge.stop = false;
		}

		//プレイ時間(ゲームオーバー時までの)
		playTime += Time.deltaTime;
		//制限時間ステージなら
		if(!resultFlag && timeGauge.maxTime > 0 && timeGauge.restTime <= 0 && !CheckClear())
		{
			// CheckClear is more than a test here: when the goals are met it starts the clear
			// sequence, and the game-over check is skipped.
			CheckGameOverCommon();
		}
	}

	#region ゲームクリア

	///<summary>
	///結果状態変数の初期化
	///</summary>
	void InitResult()
	{
		// Starts with the continue window closed and its text set to the localized "cannot move"
		// message; ContinueAnimation sets the same text again before opening it.
		continueWindow.openFlag = false;
		continueWindow.text = MainManager.instance.GetLanguageIsJapanese(false) ? message1Jp : message1En;
	}

	///<summary>ゲームクリア処理</summary>
	bool CheckClear()
	{
		// A clear needs every mission icon gone and the time condition met, and it starts only
		// once: the inactive result window and unset resultFlag stop a second start while the
		// clear talk event plays.
		if(missionList.Count == 0 && CheckClearTouchAndScore()
		   && !resultWindow.gameObject.activeSelf //リザルト表示前
		   && !resultFlag //Clearまたは、GameOver変更前
		   )
		{
			resultWindow.rankingSendFlag = false;
			resultWindow.resultLogo = clearLogo;
			blockManager.stopFlag = true;
			// Freezing the board and the gauge stops play while the talk event runs.
			timeGauge.stop = true;

			restTouchClear = restTouch;

			// OpenClear runs when the clear talk event finishes. The callbacks added in Start ran
			// and were dropped when the talk at the start finished.
			talkEvent.finishCallMethods.Add(OpenClear);
			talkEvent.Open(true);

			//クリアトークイベントが終わるまではresultFlagをtrueにして置くことで、
			//スワイプやゲームオーバーなどの演出を止める。(ハンマーアイテム対応で使用)
			resultFlag = true;

			return true;
		}
		return false;
	}

	///<summary>目標スコア、制限時間クリアのチェック</summary>
	bool CheckClearTouchAndScore()
	{
		// A timed stage passes only when its time has run out, with or without a score target. A
		// stage without a time limit passes at once, which leaves the decision to the mission
		// list.
		if(restScoreMax > 0)
		{
			if(timeGauge.maxTime > 0)
			{
				return timeGauge.restTime <= 0;
			}
		}
		else
		{
			if(timeGauge.maxTime > 0)
			{
				return timeGauge.restTime <= 0;
			}
		}
		return true;
	}

	///<summary>ステージクリアトークイベント終了後の演出メソッド</summary>
	void OpenClear()
	{
		// The order below matters. The move bonus is added before stars are judged, stars are
		// saved while WorldManager still holds the played stage number, and that number is
		// advanced only after the history request has read it.
		MainManager.instance.PlaySound(MainManager.SoundType.StageClear);

		HideTimeUp();

		int stageStarsCount = WorldManager.GetStageStarsCount();//クリアしたステージ数
		int stageNumber = WorldManager.GetStageNumber();//プレイしたステージ番号
		int stageTotal = WorldManager.GetStageTotal();
		int worldNumber = WorldManager.GetWorldNumber();//プレイしたワールド番号


		// A boss stage cleared for the first time (its number beyond the cleared count) opens the
		// item window, unless NotUpdateFlag is set.
		if(blockManager.bossFlag && stageNumber > stageStarsCount)
		{
			if(!StageData.NotUpdateFlag)
			{
				CheckItemGet();
			}
		}

		//つれてって券獲得
		if(!StageData.NotUpdateFlag)
		{
			SaveData.instance.data.chancePoint++;
			//ステージクリア総数
			SaveData.instance.data.stageClearTotal++;
		}

		// Unused moves become score; for example, 2 moves left adds 6000. A stage without a move
		// limit has restTouch 0 and gains nothing.
		if(restTouch >= 0)
		{
			score.currentValue += restTouch * PlusPoint;
		}

		// Stars come from the played stage's thresholds: at least Star2 gives 3, at least Star1
		// gives 2, and anything else gives 1. A cleared stage therefore always earns at least one
		// star.
		if(score.currentValue >= int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Star2)))
		{
			starTotal = 3;
		}
		else if(score.currentValue >= int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Star1)))
		{
			starTotal = 2;
		}
		else
		{
			starTotal = 1;
		}

		// Defaults to the new total, so the star animation shows no gain when saving is skipped.
		prevStarTotal = starTotal;

		// Under NotUpdateFlag nothing is saved. Otherwise the earlier count is fetched before the
		// save can overwrite it.
		if(stageNumber >= 0 && !StageData.NotUpdateFlag)
		{
			//星の状態を更新する処理(前に獲得していた星数リストを確保して置く)
			prevStarTotal = GetPrevStartTotal(stageNumber, stageStarsCount);

			//ステージ星数リスト更新 必ずプレイステージがクリアステージの次か、
			//星獲得数が以前のものとと比較して新記録(増えた時)
			if(stageNumber > stageStarsCount || starTotal > WorldManager.GetStageStars()[stageNumber - 1])
			{
				SaveStarData(stageNumber, starTotal);//ステージ星数リスト保存
			}
		}

		//イベントの場合
		if(StageData.EndlessEventFlag)
		{
			//スコアを比較して、より良いスコアを保存する
			EventWindow.SaveUserEventData(score.currentValue);
			// An event result shows the score count-up from SetRecord instead of stars.
			SetRecord();
			starManager.gameObject.SetActive(false);
		}
		else
		{
			//ステージクリアの演出
			starManager.InitStar(starTotal, prevStarTotal);
		}

		//ゲーム履歴登録(ステージクリア)
		ObveZa.MonoBehaviour.WWW.Json.JsonOperation json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction",
			new string[] {
			"device_id", Global.deviceId,
			"action_state01", WorldManager.GetStageNumberAsServer().ToString(),
			"action_state02", starTotal.ToString(),     //ステージクリア星数
			"action_state03", ((int)playTime).ToString(), //ステージクリアまでにかかった時間（秒）
			"user_state01", restTouchClear.ToString(),     //残りタッチ数
			"user_state02", restTouchTotal.ToString(),    //ステージ最大タッチ数
			"user_state03", score.currentValue.ToString(),    //スコア
			"user_state04", continueCount.ToString(),    //コンテニュー回数
			"action_category", StageData.EndlessEventFlag ? "10" : "4",//スコアイベント10か、ステージクリア４
			"app_ver", ObveZa.MonoBehaviour.WWW.Json.Post.AppVer
		});
		json.Start();

		// The hooks in the inspector list fire in order, after the history request has started.
		for(int a = 0; a < clearCallMethodList.Count; a++)
		{
			clearCallMethodList[a].Send();
		}

		// On the final stage the stage number stays as it is. Otherwise the retry button becomes a
		// next-stage button and WorldManager moves on one stage. When the played number is a
		// multiple of StageSelectManager.StageMax, the world number also advances; for example, if
		// StageMax were 20, clearing stage 20 moves to the next world and stage 21.
		if(stageNumber != stageTotal)
		{
			if(!StageData.NotUpdateFlag)
			{
				//次のステージへ
				resultWindow.retryButton.nextSceneSame = true;
				//2014/12/25 装飾_次のステージボタンの文字を装飾
				if(MainManager.instance.GetLanguageIsJapanese(true))
				{
					resultWindow.retryLogo.spriteName = "logo_20_jp";
				}
				else
				{
					resultWindow.retryLogo.spriteName = "logo_20";
				}

				if(stageNumber % StageSelectManager.StageMax == 0)
				{
					worldNumber++;
					WorldManager.SetWorldNumber(worldNumber);
				}
				stageNumber++;
				WorldManager.SetStageNumber(stageNumber);
			}
		}

		// CheckClear required the window to be inactive, so it is activated before Open.
		if(!resultWindow.gameObject.activeSelf)
		{
			resultWindow.gameObject.SetActive(true);
		}
		resultWindow.Open();
	}

	///<summary>スコア記録演出終了時フラグを立てて終了ボタンを押せるようにする</summary>
	void SetResultEndButton(bool dispFlag)
	{
		// Shows or hides every button that leaves the result; a null list is skipped.
		if(resultEndButtonList != null)
		{
			for(int a = 0, max = resultEndButtonList.Count; a < max; a++)
			{
				resultEndButtonList[a].SetActive(dispFlag);
			}
		}
	}

	///<summary>リザルト開始時にスコア記録をセットする</summary>
	void SetRecord()
	{
		// Only the endless event path calls this. The record label restarts at 0 and counts up in
		// UpdateRecord, and newStar keeps the end buttons hidden until the count finishes.
		recordLabel.text = "0";
		recordLabel.gameObject.SetActive(true);

		// Shows whichever is higher, this score or the stored event best, before
		// CheckEventNewRecord updates the stored value.
		bestRecordLabel.text = "Best " + (score.currentValue > EventRankingManager.CurrentScore ? score.currentValue : EventRankingManager.CurrentScore);
		bestRecordLabel.gameObject.SetActive(true);

		SetRecordChangeSpeed();

		newRecordDispTimer = 0;
		newStar = true;
		recordAnimeFlag = true;

		//2014/12/25 装飾_名前ランキング
		if(MainManager.instance.GetLanguageIsJapanese(true))
		{
			resultWindow.retryLogo.spriteName = "logo_28_jp";
		}
		else
		{
			resultWindow.retryLogo.spriteName = "logo_28";
		}

		//2014/12/25 装飾_クリア
		resultWindow.resultLogo.spriteName = MainManager.instance.GetLanguageIsJapanese(false) ? "efect_18" : "efect_17";

	}

	public void SetRecordChangeSpeed()
	{
		// For example, a score of 12000 gives a step of 200 per frame. A score under 60 is raised
		// to a step of 1 so the count still moves.
		recordChangeSpeed = score.currentValue / RecordTime;
		if(recordChangeSpeed <= 1)
		{
			recordChangeSpeed = 1;
		}
	}

	///<summary>スコアの見せ方をカウントアップ演出を付加してゲット感を出す。</summary>
	void UpdateRecord()
	{
		// Steps dispRecord toward the score by recordChangeSpeed and clamps at the score so it
		// never overshoots. Once the two are equal, it waits NewRecordDispDelay seconds of frame
		// time, then closes the animation; recordAnimeFlag going false stops further runs.
		if(recordLabel.gameObject.activeSelf && recordAnimeFlag)
		{
			//0↑へ進む場合
			if(dispRecord < score.currentValue)
			{
				dispRecord += recordChangeSpeed;
				if(dispRecord > score.currentValue)
				{
					dispRecord = score.currentValue;
				}
			}
			//0↓へ進む場合
			else if(dispRecord > score.currentValue)
			{
				dispRecord -= recordChangeSpeed;
				if(dispRecord < score.currentValue)
				{
					dispRecord = score.currentValue;
				}
			}
			else//数値が==だった場合
			{
				if(newRecordDispTimer < NewRecordDispDelay)
				{
					newRecordDispTimer += Time.deltaTime;
					if(newRecordDispTimer >= NewRecordDispDelay)
					{
						CloseLevelUpAnime();
						recordAnimeFlag = false;
					}
				}
			}

			// The cast drops the fraction of each step for display.
			recordLabel.text = ((int)dispRecord).ToString();
		}

	}

	///<summary>
	///ステージレベルがあがり演出を始める。(ネビュラでは猫をレベルアップさせる。)
	///</summary>
	void StartLevelUpAnime()
	{
		// Closes at once; no separate level-up animation runs before the close step.
		CloseLevelUpAnime();
	}

	///<summary>レベルアップ演出終了を待って次のウィンドウを開く</summary>
	void EndLevelUpAnime()
	{
	}

	///<summary>レベルアップ演出終了時にフラグを下ろして同じ処理を繰り返さないようにする。</summary>
	void CloseLevelUpAnime()
	{
		// Clearing newStar lets UpdateLevelUpAnime stop hiding the end buttons, which are shown
		// just below.
		newStar = false;

		//最終ステージクリア時表示
		if(stageNo == StageData.stageTotal)
		{
			lastStageClearWindow.text = (MainManager.instance.GetLanguageIsJapanese(false)) ? "最終ステージをクリアしました。\nステージ追加のアップデートまで\nもうしばらくお待ちください。" : "Last stage is cleared!\nPlease wait until \naddition of more stages.";
			lastStageClearWindow.openFlag = true;
		}

		SetResultEndButton(true);

		//複数のイベントの表示が必要なので信号メソッドにする
		CheckEventNewRecord();
	}

	///<summary>エンドレスバトルの新記録を表示する</summary>
	void CheckEventNewRecord()
	{

		// Only a score strictly above the stored event best counts, so a tie opens nothing. The
		// stored best is updated before the window opens.
		if(StageData.EndlessEventFlag && score.currentValue > EventRankingManager.CurrentScore)
		{
			EventRankingManager.CurrentScore = score.currentValue;
			newRecordLabel.text = score.currentValue + "";
			newRecordWindow.openFlag = true;
		}

	}

	///<summary>リザルト終了時に次へ進むための判定処理</summary>
	void UpdateLevelUpAnime()
	{
		if(newStar || newCat)
		{
			SetResultEndButton(false);
		}
	}

	int GetPrevStartTotal(int stageNumber, int stageStarsCount)
	{
		// A stage beyond the cleared count has no saved stars and gives 0. Otherwise the saved
		// count is read at index stageNumber - 1.
		if(stageNumber > stageStarsCount)
		{
			return 0;
		}
		else
		{
			return WorldManager.GetStageStars()[stageNumber - 1];
		}
	}

	static bool CheckFirstClear(int stageStarsCount)
	{
		// True when the stage being played is the one right after the last cleared stage, for
		// example stage 5 with 4 stages cleared. It reads WorldManager's current stage number, so
		// it must run before OpenClear advances it.
		return WorldManager.GetStageNumber() - 1 == stageStarsCount;
	}
	#endregion

	///<summary>ステージの結果を記録する</summary>
	public static void SaveStarData(int stageNumber, int starTotal)
	{
		//最初のクリアかどうか
		firstClearFlag = false;
		int stageStarsCount = WorldManager.GetStageStarsCount();//現在クリアしたステージ数
		List<int> stageStars = WorldManager.GetStageStars();//全部の星獲得数リスト
		// A first clear sets firstClearFlag on every stage except the last. For example, with 30
		// stages, clearing stage 29 (28 cleared, 29 < 30) sets it, and clearing stage 30 (30 < 30
		// fails) does not.
		if(CheckFirstClear(stageStarsCount))
		{
			//(クリアしたステージ＋１)＜ステージ総数
			if(stageStarsCount + 1 < WorldManager.GetStageTotal())
			{
				firstClearFlag = true;
			}

			//コンテニューポイント獲得
			if(WorldManager.worldMode == WorldManager.Mode.Difficult)
			{
				// In Difficult mode each first clear also grants one continue ticket.
				SaveData.instance.data.continuePoint++;
			}
		}

		//星獲得数の保存リストを作る。
		List<int> data = new List<int>();
		// Builds the full star list from the saved counts of cleared stages, with the played
		// stage's entry replaced or appended; the loop ends at the first index that added nothing.
		// For example, playing stage 3 with saved stars [3,2] gives [3,2,new], and replaying stage
		// 1 with the same save gives [new,2].
		for(int a = 0; ; a++)
		{
			//プレイステージなら星数を取っておく
			if(a == stageNumber - 1)
			{
				data.Add(starTotal);
			}
			//クリアステージ以下の星数を確保
			else if(a < stageStarsCount)
			{
				data.Add(stageStars[a]);
			}
			if(a >= data.Count)
			{
				break;
			}
		}

		//星獲得数データを取っておく
		WorldManager.SaveStarData(data, stageNumber, starTotal);
	}

	#region 残りタッチ数
	/// <summary>
	/// Setting the value also refreshes the moves label, which shows 0 on stages without a move
	/// limit.
	/// </summary>
	public int restTouch
	{
		get
		{
			return restTouchValue;
		}
		set
		{
			restTouchValue = value;
			if(restTouchTotal > 0)
			{
				restTouchLabel.text = restTouchValue.ToString();
			}
			else
			{
				restTouchLabel.text = "0";
			}
		}
	}

	void InitRestTouch()
	{
		//2015/05/19 Eventから入ってきた場合のエラー
		if(WorldManager.GetStageNumber() <= 0)
		{
			restTouchTotal = 0;
			restTouch = 0;
			return;
		}

		// Stage data rows start at 0, hence row stage number - 1. A TouchTotal, ScoreTotal or
		// TimeTotal of 0 means no move limit, no score target or no time limit.
		restTouchTotal = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.TouchTotal));
		restTouch = restTouchTotal;

		//スコアステージだったら
		restScoreMax = 0;
		restScoreMax = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.ScoreTotal));

		//制限時間
		timeGauge.speed = 1;
		timeGauge.maxTime = 0f;
		timeGauge.maxTime = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.TimeTotal));
		timeGauge.Init();
		// The gauge object is shown only on timed stages.
		if(timeGauge.maxTime > 0)
		{
			timeGauge.gameObject.SetActive(true);
		}

		//スコア演出倍率
		defaultScale = plusScoreLabel.transform.localScale;
		turnEndSpriteDefaultScale = turnEndSprite.transform.localScale;
		gameOverSpriteDefaultScale = gameOverSprite.transform.localScale;


		//2014/12/24 装飾_とりあえず
		turnEndSprite.spriteName = (MainManager.instance.GetLanguageIsJapanese(false)) ? "efect_14" : "efect_13";
		gameOverSprite.spriteName = (MainManager.instance.GetLanguageIsJapanese(false)) ? "efect_16" : "efect_15";

	}

	void UpdateRestTouch()
	{
		// While moves remain, the swap-end flag is cleared on every frame; CheckGameOverCommon
		// sets it when the game ends.
		if(restTouch > 0)
		{
			blockManager.swapEndFlag = false;
		}
	}

	void RestTouchDecrement()
	{
		// A move is counted only at near-normal time scale, so swaps while the game is paused or
		// slowed cost nothing.
		if(Time.timeScale > 0.9f)
		{
			restTouch--;
		}

		// The first call starts the timer in UpdateTimer and spends the stage's life.
		timeSwapStart = true;

		UseLife();
	}

	void RestTouchDamage(string damage)
	{
		// damage is parsed as an integer and the result is clamped at 0.
		restTouch -= int.Parse(damage);
		if(restTouch < 0)
		{
			restTouch = 0;
		}
	}

	void OpenMenuWindow()
	{
		// The menu cannot open once a result is pending.
		if(resultFlag == true)
		{
			return;
		}

		menuWindow.Open();
		Stop();
	}
	#endregion

	#region 分析系
	void InitAnalytics()
	{
		// For example, stage 7 gives the page name Stage007.
		analyticsPageView.page = "Stage" + WorldManager.GetStageNumber().ToString("000");
	}
	#endregion

	void InitBackButton()
	{
		//2014/12/25 戻るボタン先を一元化

		//設定されてもない場合は自動設定
		if(WorldManager.GetStageNumber() == -1)
		{
			WorldManager.SetStageNumber(1);
		}

		for(int a = 0; a < backButtons.Count; a++)
		{
			//2014/12/25 ステージの中では戻るボタン先はステージセレクトへ
			backButtons[a].nextSceneName = "StageSelect000";
		}
	}

	void InitStageNumber()
	{
		stageNumberText.text = WorldManager.GetStageNumber().ToString();
	}

	#region ゲームオーバー

	void CheckGameOver()
	{
		// Besides the common check, exactly 5 moves left triggers the board's five-moves-left
		// call.
		CheckGameOverCommon();
		if(restTouch == 5)
		{
			blockManager.SetMoves5Left();
		}
	}

	///<summary>ゲームオーバー判定処理</summary>
	void CheckGameOverCommon()
	{
		bool autoReleaseFlag = false;//自動で消えるブロックが残っているか
		// Scans the grid for any block whose type releases by itself. The outer loop stops once
		// one is found, because the inner break only leaves the row.
		for(int y = 0; y < blockManager.blockTotalY && !autoReleaseFlag; y++)
		{
			for(int x = 0; x < blockManager.blockTotalX; x++)
			{
				if(blockManager.blockAttributeList[blockManager.blocks[y, x].type].autoRelease)
				{
					autoReleaseFlag = true;
					break;
				}
			}
		}

		// Game over needs no moves or time left, no result yet and no self-releasing block on the
		// board; otherwise it waits for a later call.
		if(CheckGameOverTouchAndTime()
		   && !resultWindow.gameObject.activeSelf //リザルト表示前
		   && !resultFlag
		   && !autoReleaseFlag
		   )
		{
			// The board, swaps and gauge are frozen and resultFlag is set before the turn-end
			// animation, so the continue offer starts only once.
			blockManager.stopFlag = true;
			resultFlag = true;
			blockManager.swapEndFlag = true;
			timeGauge.stop = true;
			ContinueAnimation();
		}
	}

	///<summary>残りタッチ数、制限時間切れのチェック</summary>
	bool CheckGameOverTouchAndTime()
	{
		// Either limit is enough: time out on a timed stage, or no moves left on a stage with a
		// move limit. A stage with neither never ends here.
		if(timeGauge.maxTime > 0 && timeGauge.restTime <= 0)
		{
			return true;
		}
		if(restTouchTotal > 0 && restTouch <= 0)
		{
			return true;
		}
		return false;
	}

	void Retry()
	{
		if(retryFlag)
		{
			return;
		}

		// After an event or a game over, retry returns to stage select and opens the ready window
		// there rather than reloading the stage.
		if(StageData.EndlessEventFlag || gameoverFlag)
		{
			StageSelectManager.ReadyWindowStartOpen = true;
			retryFlag = true;
			//このままではWorldSelectに戻ってしまうのでとりあえず下記のようにシーン名を指定
			SceneManager2.instance.Load("StageSelect000");
		}
		else if(SaveData.instance.data.chancePoint > 0)
		{
			retryFlag = true;
			// A replay needs a life point. After a first clear, stage select plays the next-stage
			// motion; otherwise the Stage scene reloads for the stage number, which OpenClear may
			// have advanced.
			if(firstClearFlag)
			{
				firstClearFlag = false;

				StageSelectManager.SetNextStageMotion();

				SceneManager2.instance.Load("StageSelect000");
			}
			else
			{
				SceneManager2.instance.Load("Stage");
			}
		}
		else
		{
			//チケットを咥えた猫から買う。
			lifeBuyButton.OpenBuyWindow();
		}
	}

	void StopFinishWindowClose()
	{
		// Resuming is ignored once a result is pending, so closing a window cannot restart a
		// finished stage.
		if(resultFlag)
		{
			return;
		}

		StopFinish();
	}

	void StageBack()
	{
		// Clears firstClearFlag so the next-stage motion plays only once.
		if(firstClearFlag)
		{
			firstClearFlag = false;
			StageSelectManager.SetNextStageMotion();
		}
		SceneManager2.instance.Load("StageSelect000");
	}

	void ContinueAnimation()
	{
		// Runs twice. The first call shows the turn-end sprite and names itself as the animation's
		// completion callback. The second call, from that callback, hides the sprite, fills in the
		// localized button texts and opens the continue window.
		if(continueAnimationFlag == false)
		{
			continueAnimationFlag = true;

			SetTimeUp("ContinueAnimation");
		}
		else
		{
			continueAnimationFlag = false;

			turnEndSprite.gameObject.SetActive(false);

			continueWindow.text = MainManager.instance.GetLanguageIsJapanese(false) ? message1Jp : message1En;

			// The yes-button text matches what Continue grants: 15 extra seconds on a timed stage,
			// 5 moves otherwise.
			if(timeGauge.maxTime > 0)
			{
				//2014/12/26 装飾異なった文章を取るために調整
				if(MainManager.instance.GetLanguageIsJapanese(true))
				{
					continueYesLabel.text = "あと15秒追加 - ￥100";
				}
				else
				{
					continueYesLabel.text = "+15 seconds is possible";
				}
			}
			else
			{
				//2014/12/26 装飾異なった文章を取るために調整
				if(MainManager.instance.GetLanguageIsJapanese(true))
				{
					continueYesLabel.text = "あと5ターン追加 ムーブプラス-1";
				}
				else
				{
					continueYesLabel.text = "+5 turn is possible MovePlus -1";
				}
			}

			//2014/12/26 装飾異なった文章を取るために調整
			if(MainManager.instance.GetLanguageIsJapanese(true))
			{
				continueNoLabel.text = "あきらめる";
			}
			else
			{
				continueNoLabel.text = "Give up";
			}

			continueWindow.openFlag = true;
		}


	}

	void SetTimeUp(string methodName)
	{
		// The sprite starts at double size and bounces back to its default over 1.5 seconds, after
		// which methodName is called on this object.
		turnEndSprite.transform.localScale = turnEndSpriteDefaultScale * 2;
		turnEndSprite.gameObject.SetActive(true);
		continueFillter.gameObject.SetActive(true);


		if(timeGauge.maxTime > 0)
		{
			turnEndSprite.spriteName = "efect_12";
		}

		iTween.ScaleTo(turnEndSprite.gameObject, iTween.Hash(
			"x", turnEndSpriteDefaultScale.x,
			"y", turnEndSpriteDefaultScale.y,
			"islocal", true,
			"time", 1.5f,
			"easetype", iTween.EaseType.easeOutBounce,
			"oncompletetarget", gameObject, "oncomplete", methodName
		));
	}

	void HideTimeUp()
	{
		turnEndSprite.gameObject.SetActive(false);
		continueFillter.gameObject.SetActive(false);
	}



	void GameOverAnimation()
	{
		// Does nothing unless Stalemate or OpenGameOver has set gameOverStartFalg. Like
		// ContinueAnimation it runs twice: the first call starts a 1.5-second bounce with itself
		// as the completion callback, and the second clears both flags, hides the sprite and opens
		// the game-over result.
		if(gameOverStartFalg == false)
		{
			return;
		}

		if(!gameOverAnimationFlag)
		{
			gameOverAnimationFlag = true;

			gameOverSprite.transform.localScale = gameOverSpriteDefaultScale * 2;
			gameOverSprite.gameObject.SetActive(true);
			continueFillter.gameObject.SetActive(true);

			iTween.ScaleTo(gameOverSprite.gameObject, iTween.Hash(
				"x", gameOverSpriteDefaultScale.x,
				"y", gameOverSpriteDefaultScale.y,
				"islocal", true,
				"time", 1.5f,
				"easetype", iTween.EaseType.easeOutBounce,
				"oncompletetarget", gameObject, "oncomplete", "GameOverAnimation"
			));
		}
		else
		{
			gameOverAnimationFlag = false;
			gameOverStartFalg = false;
			gameOverSprite.gameObject.SetActive(false);

			OpenGameOverWindow();
		}
	}


	/// <summary>
	/// Gate for GameOverAnimation; cleared in the animation's second phase.
	/// </summary>
	bool gameOverStartFalg = false;

	void Stalemate()
	{
		gameOverStartFalg = true;
		GameOverAnimation();
	}

	void OpenGameOver()
	{
		continueWindow.openFlag = false;
		gameOverStartFalg = true;
	}

	void OpenGameOverWindow()
	{
		// resultFlag blocks the menu, resuming and further game-over checks. gameoverFlag makes
		// Update keep the board stopped and Retry go to stage select.
		resultFlag = true;
		MainManager.instance.PlaySound(MainManager.SoundType.GameOver);

		HideTimeUp();

		appButton.SetActive(true);
		gameoverFlag = true;

		resultWindow.rankingSendFlag = false;
		resultWindow.resultLogo = gameOverLogo;
		if(!resultWindow.gameObject.activeSelf)
		{
			resultWindow.gameObject.SetActive(true);
		}

		// A loss shows zero stars.
		starManager.InitStar(0, 0);

		resultWindow.Open();

		//2014/09/30 ゲームオーバー総数を記録
		if(!StageData.NotUpdateFlag)
		{
			SaveData.instance.data.stageGameOverTotal++;
		}

		//ゲーム履歴ゲームオーバー
		ObveZa.MonoBehaviour.WWW.Json.JsonOperation json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction",
			new string[] {
			"device_id", Global.deviceId,
			"action_state01", WorldManager.GetStageNumberAsServer().ToString(),
			"action_state02", 0.ToString(),     //ステージクリア星数
			"action_state03", ((int)playTime).ToString(), //ステージクリアまでにかかった時間（秒）
			"user_state01", restTouch.ToString(),     //残りタッチ数
			"user_state02", restTouchTotal.ToString(),    //ステージ最大タッチ数
			"user_state03", score.currentValue.ToString(),    //スコア
			"user_state04", continueCount.ToString(),    //コンテニュー回数
			"action_category", "5",
			"app_ver", ObveZa.MonoBehaviour.WWW.Json.Post.AppVer
		});
		json.Start();

		// Out of moves, Random.Range(0, 100) < 1 opens the item window: a 1-in-100 chance, since
		// the integer upper bound is exclusive.
		if(restTouch <= 0 && !StageData.NotUpdateFlag)
		{
			if(Random.Range(0, 100) < 1)
			{
				CheckItemGet();
			}
		}
	}
	#endregion

	#region ミッション
	void InitMission()
	{
		// Creates one color goal icon per block sprite, cloned from the template under the same
		// parent at the same position and scale; UpdateMission later spreads them out. Each target
		// comes from stage data at offset ToColor01 + a, so color a reads the a-th consecutive
		// column.
		for(int a = 0; a < blockManager.spriteNames.Count; a++)
		{
			//アイコンを生成
			colorIcons.Add(Instantiate(colorIconOriginal) as GameObject);
			colorIcons[a].transform.parent = colorIconOriginal.transform.parent;
			colorIcons[a].transform.localPosition = colorIconOriginal.transform.localPosition;
			colorIcons[a].transform.localScale = colorIconOriginal.transform.localScale;

			//ブロック画像登録
			colorIcons[a].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = blockManager.spriteNames[a];

			//数値表記ラベルを確保
			colorRestLabels.Add(colorIcons[a].transform.FindChild("Label").GetComponent<UILabel>());

			//総必要数取得
			colorRestTotals.Add(int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.ToColor01 + a)));
		}
	}

	///<summary>ミッション1 消す個数を確認してアイコンを表示</summary>
	void UpdateMission()
	{
		//ブロックA
		clearBlockARestLabel.text = "x" + blockManager.clearBlockATotal.ToString();
		// Every icon below follows one pattern. The label always shows the count, but the icon is
		// toggled, added to or removed from missionList, and the layout redone only when its
		// visibility has to change.
		bool flag = blockManager.clearBlockATotal > 0;
		if(clearBlockA.activeSelf != flag)
		{
			clearBlockA.SetActive(flag);
			if(flag)
			{
				missionList.Add(clearBlockA);
			}
			else
			{
				missionList.Remove(clearBlockA);
			}
			UpdateMissionLayout();
		}
		//ブロックB
		clearBlockBRestLabel.text = "x" + blockManager.clearBlockBTotal.ToString();
		flag = blockManager.clearBlockBTotal > 0;
		if(clearBlockB.activeSelf != flag)
		{
			clearBlockB.SetActive(flag);
			if(flag)
			{
				missionList.Add(clearBlockB);
			}
			else
			{
				missionList.Remove(clearBlockB);
			}
			UpdateMissionLayout();
		}
		//ブロックC
		clearBlockCRestLabel.text = "x" + blockManager.clearBlockCTotal.ToString();
		flag = blockManager.clearBlockCTotal > 0;
		if(clearBlockC.activeSelf != flag)
		{
			clearBlockC.SetActive(flag);
			if(flag)
			{
				missionList.Add(clearBlockC);
			}
			else
			{
				missionList.Remove(clearBlockC);
			}
			UpdateMissionLayout();
		}
		//プレート
		plateRestLabel.text = "x" + blockManager.plateTotal.ToString();
		flag = blockManager.plateTotal > 0;
		if(plateIcon.activeSelf != flag)
		{
			plateIcon.SetActive(flag);
			if(flag)
			{
				missionList.Add(plateIcon);
			}
			else
			{
				missionList.Remove(plateIcon);
			}
			UpdateMissionLayout();
		}
		//敵
		enemyRestLabel.text = "x" + blockManager.enemyTotal.ToString();
		flag = blockManager.enemyTotal > 0;
		if(enemyIcon.activeSelf != flag)
		{
			enemyIcon.SetActive(flag);
			if(flag)
			{
				missionList.Add(enemyIcon);
			}
			else
			{
				missionList.Remove(enemyIcon);
			}
			UpdateMissionLayout();
		}
		//床ブロックは削除できないのでノーチェック

		//色
		for(int a = 0; a < blockManager.spriteNames.Count; a++)
		{
			// What is left for a color is its target minus the released count; 0 or below hides
			// the icon.
			int changeData = colorRestTotals[a] - blockManager.colorReleaseCounts[a];
			colorRestLabels[a].text = "x" + changeData.ToString();
			flag = changeData > 0;
			if(colorIcons[a].activeSelf != flag)
			{
				colorIcons[a].SetActive(flag);
				if(flag)
				{
					missionList.Add(colorIcons[a]);
				}
				else
				{
					missionList.Remove(colorIcons[a]);
				}
				UpdateMissionLayout();
			}
		}

		//スコア設定がなければスコアアイコンは表示させない
		bool cannotUseItemScore = false;//アイテムが使用できないスコアミッション
		//スコア設定あり
		if(restScoreMax > 0)
		{
			// The score goal stays in missionList while the score is below the target, so
			// CheckClear cannot pass until it is reached. The membership search keeps it from
			// being added twice.
			restScoreLabel.text = score.currentValue + "/" + restScoreMax;

			//表示する条件の場合（アイコンを出したい場合）
			flag = score.currentValue < restScoreMax;
			cannotUseItemScore = !flag;

			//登録と削除
			bool register = false;//登録済みかどうか

			//リストを検索
			for(int a = 0, max = missionList.Count; a < max; a++)
			{
				if(missionList[a] == restScoreRoot)
				{
					register = true;
					break;
				}
			}

			//必要条件通りリストに追加削除
			if(flag && !register)
			{
				missionList.Add(restScoreRoot);
			}
			else if(!flag && register)
			{
				missionList.Remove(restScoreRoot);
			}
		}
		else//(restScoreMax <= 0)スコア無しの場合
		{
			cannotUseItemScore = true;
		}

		//アイテムが使用できないスコアならラベルを消しておく
		if(cannotUseItemScore)
		{
			// Once the target is reached, or on a stage without one, the fraction labels are
			// hidden and the score shows alone on the big label.
			restScoreLabel.gameObject.SetActive(false);
			restScoreLabelMax.gameObject.SetActive(false);

			restScoreLabelBig.text = score.currentValue.ToString();
			restScoreLabelBig.gameObject.SetActive(true);
		}
	}

	///<summary>リストのオブジェクト位置をフラットに並べる</summary>
	void UpdateMissionLayout()
	{
		// Places icons left to right by list index. The score root keeps its own position but
		// still takes an index slot: with [score root, A, B], A goes to layoutLeftPos +
		// layoutWidth and B to layoutLeftPos + 2 × layoutWidth.
		for(int a = 0; a < missionList.Count; a++)
		{
			if(missionList[a] == restScoreRoot)
			{
				continue;
			}
			vecTemp = missionList[a].transform.localPosition;
			//x軸移動
			vecTemp.x = layoutLeftPos + layoutWidth * a;
			missionList[a].transform.localPosition = vecTemp;
		}
	}//----ミッション1----

	//--ミッション2を追加--

	void InitMission2()
	{
		// Same steps as InitMission for the second icon set, built from its own template.
		for(int a = 0; a < blockManager.spriteNames.Count; a++)
		{
			//アイコンを生成
			colorIcons2.Add(Instantiate(colorIconOriginal2) as GameObject);
			colorIcons2[a].transform.parent = colorIconOriginal2.transform.parent;
			colorIcons2[a].transform.localPosition = colorIconOriginal2.transform.localPosition;
			colorIcons2[a].transform.localScale = colorIconOriginal2.transform.localScale;

			//ブロック画像登録
			colorIcons2[a].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = blockManager.spriteNames[a];

			//数値表記ラベルを確保
			colorRestLabels2.Add(colorIcons2[a].transform.FindChild("Label").GetComponent<UILabel>());

			//総必要数取得
			colorRestTotals2.Add(int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.ToColor01 + a)));
		}
	}

	///<summary>ミッション2 消す個数を確認してアイコンを表示</summary>
	void UpdateMission2()
	{
		//ブロックA
		clearBlockARestLabel2.text = "x" + blockManager.clearBlockATotal.ToString();
		// Mirrors UpdateMission for the second icon set and missionList2, which CheckClear does
		// not read.
		bool flag = blockManager.clearBlockATotal > 0;
		if(clearBlockA2.activeSelf != flag)
		{
			clearBlockA2.SetActive(flag);
			if(flag)
			{
				missionList2.Add(clearBlockA2);
			}
			else
			{
				missionList2.Remove(clearBlockA2);
			}
			UpdateMissionLayout2();
		}
		//ブロックB
		clearBlockBRestLabel2.text = "x" + blockManager.clearBlockBTotal.ToString();
		flag = blockManager.clearBlockBTotal > 0;
		if(clearBlockB2.activeSelf != flag)
		{
			clearBlockB2.SetActive(flag);
			if(flag)
			{
				missionList2.Add(clearBlockB2);
			}
			else
			{
				missionList2.Remove(clearBlockB2);
			}
			UpdateMissionLayout2();
		}
		//ブロックC
		clearBlockCRestLabel2.text = "x" + blockManager.clearBlockCTotal.ToString();
		flag = blockManager.clearBlockCTotal > 0;
		if(clearBlockC2.activeSelf != flag)
		{
			clearBlockC2.SetActive(flag);
			if(flag)
			{
				missionList2.Add(clearBlockC2);
			}
			else
			{
				missionList2.Remove(clearBlockC2);
			}
			UpdateMissionLayout2();
		}
		//プレート
		plateRestLabel2.text = "x" + blockManager.plateTotal.ToString();
		flag = blockManager.plateTotal > 0;
		if(plateIcon2.activeSelf != flag)
		{
			plateIcon2.SetActive(flag);
			if(flag)
			{
				missionList2.Add(plateIcon2);
			}
			else
			{
				missionList2.Remove(plateIcon2);
			}
			UpdateMissionLayout2();
		}
		//敵
		enemyRestLabel2.text = "x" + blockManager.enemyTotal.ToString();
		flag = blockManager.enemyTotal > 0;
		if(enemyIcon2.activeSelf != flag)
		{
			enemyIcon2.SetActive(flag);
			if(flag)
			{
				missionList2.Add(enemyIcon2);
			}
			else
			{
				missionList2.Remove(enemyIcon2);
			}
			UpdateMissionLayout2();
		}
		//床ブロックは削除できないのでノーチェック

		//色
		for(int a = 0; a < blockManager.spriteNames.Count; a++)
		{
			int changeData = colorRestTotals[a] - blockManager.colorReleaseCounts[a];
			colorRestLabels2[a].text = "x" + changeData.ToString();
			flag = changeData > 0;
			if(colorIcons2[a].activeSelf != flag)
			{
				colorIcons2[a].SetActive(flag);
				if(flag)
				{
					missionList2.Add(colorIcons2[a]);
				}
				else
				{
					missionList2.Remove(colorIcons2[a]);
				}
				UpdateMissionLayout2();
			}
		}

		//スコア設定がなければスコアアイコンは表示させない
		bool cannotUseItemScore = false;//アイテムが使用できないスコアミッション
		//スコア設定あり
		if(restScoreMax > 0)
		{
			restScoreLabel2.text = score.currentValue + "/" + restScoreMax;

			//表示する条件の場合（アイコンを出したい場合）
			flag = score.currentValue < restScoreMax;
			cannotUseItemScore = !flag;

			//登録と削除
			bool register = false;//登録済みかどうか

			//リストを検索
			for(int a = 0, max = missionList2.Count; a < max; a++)
			{
				if(missionList2[a] == restScoreRoot)
				{
					register = true;
					break;
				}
			}

			//必要条件通りリストに追加削除
			if(flag && !register)
			{
				missionList2.Add(restScoreRoot);
			}
			else if(!flag && register)
			{
				missionList2.Remove(restScoreRoot);
			}
		}
		else//(restScoreMax <= 0)スコア無しの場合
		{
			cannotUseItemScore = true;
		}

		//アイテムが使用できないスコアならラベルを消しておく
		if(cannotUseItemScore)
		{
			restScoreLabel2.gameObject.SetActive(false);
			restScoreLabelMax2.gameObject.SetActive(false);

			restScoreLabelBig2.text = score.currentValue.ToString();
			restScoreLabelBig2.gameObject.SetActive(true);
		}
	}

	///<summary>リストのオブジェクト位置をフラットに並べる</summary>
	void UpdateMissionLayout2()
	{
		// Same layout rule as UpdateMissionLayout, using layoutLeftPos2 and layoutWidth2.
		for(int a = 0; a < missionList2.Count; a++)
		{
			if(missionList2[a] == restScoreRoot)
			{
				continue;
			}
			vecTemp = missionList2[a].transform.localPosition;
			//x軸移動
			vecTemp.x = layoutLeftPos2 + layoutWidth2 * a;
			missionList2[a].transform.localPosition = vecTemp;
		}
	}
	#endregion


	#region ハンマー
	public bool useHammerFlagValue;

	public ParticleSystem hammerParticle;
	public BuyDiamondButton hammerIcon;
	public UILabel restHammerText;
	public GameObject hammerObject;
	public UISprite hammerSprite;
	public UISprite hammerFillter;
	public BreathMove hammerBreathMove;
	public BoxCollider hammerCollider;
	Vector3 hammerSpriteDefaultScale;
	Vector3 hammerSpriteDefaultPos;

	/// <summary>
	/// Arming while no hammer animation runs swings the icon, stops the board and plays the
	/// slow-explosion particle on every same-check block. Any other set stops those particles and
	/// releases the board. The swing is reduced only when no animation runs, since
	/// HammerAnimeFinish restores it afterward.
	/// </summary>
	bool useHammerFlag
	{
		get
		{
			return useHammerFlagValue;
		}
		set
		{
			if(value && hammerAnimeFlag == false)
			{
				hammerBreathMove.enabled = true;
				hammerBreathMove.rotMoveRadius.z = 20;
				blockManager.stopFlag = true;
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					for(int x = 0; x < blockManager.blockTotalX; x++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag)
						{
							blockManager.blocks[y, x].bonusParticle.renderer.material = blockManager.slowBlockExplosionMaterial;
							blockManager.blocks[y, x].bonusParticle.Play();
						}
					}
				}
				useHammerFlagValue = value;
			}
			else
			{
				if(hammerAnimeFlag == false)
				{
					hammerBreathMove.enabled = true;
					hammerBreathMove.rotMoveRadius.z = 0.01F;
				}
				blockManager.stopFlag = false;
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					for(int x = 0; x < blockManager.blockTotalX; x++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag)
						{
							blockManager.blocks[y, x].bonusParticle.Stop();
						}
					}
				}
				useHammerFlagValue = value;
			}
		}
	}

	///<summary>ハンマーアイコン初期化</summary>
	void InitHammer()
	{
		// Setting false through the property also releases the board and stops the block particles
		// at stage start.
		useHammerFlag = false;
		// The hammer returns to this scale and position after each use.
		hammerSpriteDefaultScale = hammerSprite.transform.localScale;
		hammerSpriteDefaultPos = hammerSprite.transform.localPosition;
	}

	///<summary>ハンマー有り無しによって購入ウィンドウを開く処理を分ける。</summary>
	void OnClickHammerButton()
	{
		//破砕ブロック演出中は効かないようにする。
		if(hammerAnimeFlag)
		{
			return;
		}

		// With hammers in stock a tap toggles arming; without any, the buy window opens and the
		// game is paused.
		if(SaveData.instance.data.hammerPoint > 0)
		{
			useHammerFlag = (useHammerFlag) ? false : true;
		}
		else
		{
			//ハンマーを咥えた猫から買うウィンドウへ
			hammerIcon.OpenBuyWindow();
			Stop();
		}
	}

	///<summary>持っているハンマー数の描画とハンマー使用時のタップ処理</summary>
	void UpdateHammer()
	{
		restHammerText.text = "x" + SaveData.instance.data.hammerPoint;
		// When a tap is released while armed, the block whose screen position is nearest the
		// pointer is chosen. More than 50 pixels away counts as a miss and leaves the hammer
		// armed.
		if(useHammerFlag && !hammerAnimeFlag && Input.GetMouseButtonUp(0))
		{
			touchBlock = null;

			Vector3 mousePos = Input.mousePosition;
			float dis = 1000000;
			float temp;
			for(int x = 0; x < blockManager.blockTotalX; x++)
			{
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					temp = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y, x].transform.position), mousePos);
					if(temp < dis)
					{
						dis = temp;
						touchBlock = blockManager.blocks[y, x];
					}
				}
			}

			//完全な読み込みミスならからぶり
			if(dis > 50)
			{
				return;
			}

			//壊れる前提条件
			if(touchBlock.releaseFlag || !blockManager.blockAttributeList[touchBlock.type].releasePossible)
			{
				return;
			}

			// A block already releasing or not releasable leaves the hammer armed. Otherwise the
			// hammer is locked for the animation chain: move to the block, grow three times,
			// shrink, break the block, fly back.
			hammerBreathMove.enabled = false;
			hammerAnimeFlag = true;
			hammerCollider.enabled = false;
			scaleNum = ScaleNum;
			// The target is the block's local position relative to the hammer icon's local
			// position.
			SetHammerMoveAnime(touchBlock.transform.localPosition - hammerIcon.transform.localPosition);
		}

		hammerFillter.gameObject.SetActive(useHammerFlag);
	}

	void SetHammerMoveAnime(Vector3 pos)
	{
		iTween.MoveTo(hammerSprite.gameObject, iTween.Hash(
			"x", pos.x,
			"y", pos.y,
			"islocal", true,
			"time", HammerAnimeTime,
			"easetype", iTween.EaseType.easeInOutQuad,
			"oncompletetarget", gameObject, "oncomplete", "SetHammerBigAnime"
		));
	}

	/// <summary>
	/// Completion callback of the move and of each growth step. Each step doubles the current scale
	/// over 0.2 s, so three steps reach 8 times the default before the shrink.
	/// </summary>
	void SetHammerBigAnime()
	{
		//拡大演出の間
		if(scaleNum > 0)
		{
			scaleNum--;
			iTween.ScaleTo(hammerSprite.gameObject, iTween.Hash(
					"x", hammerSprite.transform.localScale.x * 2,
					"y", hammerSprite.transform.localScale.y * 2,
					"islocal", true,
					"time", 0.2f,
					"easetype", iTween.EaseType.easeOutBack,
					"oncompletetarget", gameObject, "oncomplete", "SetHammerBigAnime"
			));
		}
		//拡大演出の終わり
		else
		{
			SetHammerSmallAnime();
		}

	}

	void SetHammerSmallAnime()
	{
		iTween.ScaleTo(hammerSprite.gameObject, iTween.Hash(
			"x", hammerSpriteDefaultScale.x,
			"y", hammerSpriteDefaultScale.y,
			"islocal", true,
			"time", HammerAnimeTime,
			"easetype", iTween.EaseType.easeInBack,
			"oncompletetarget", gameObject, "oncomplete", "HammerAnimeFinishMoveAnime"
		));
	}

	void HammerAnimeFinishMoveAnime()
	{
		// The break: the particle plays at the block, the block becomes both previous catch block
		// and previous swap block on blockManager, and its release tween starts.
		hammerParticle.transform.position = touchBlock.transform.position;
		hammerParticle.Play();
		blockManager.catchBlockPrev = touchBlock;
		blockManager.swapBlockPrev = touchBlock;
		touchBlock.ReleaseTweenStart();

		// The count drops before the history request, so the request rebuilds the earlier count as
		// hammerPoint + 1.
		SaveData.instance.data.hammerPoint--;
		// Disarming here happens while hammerAnimeFlag is still true, so the icon swing stays off
		// until HammerAnimeFinish.
		useHammerFlag = false;

		MainManager.instance.PlaySound(MainManager.SoundType.UseHammer);

		//ゲーム履歴ハンマー
		ObveZa.MonoBehaviour.WWW.Json.JsonOperation json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserItems",
			new string[] {
			"device_id", Global.deviceId,
			"item_category", ((int)BuyDiamondWindow.Category.Hammer).ToString(),
			"item_id", "1",
			"coin_type", WorldManager.GetStageNumberAsServer().ToString(),
			"coin_usage", "0",
			"coin_before", 0.ToString(),
			"coin_after", 0.ToString(),
			"user_state01", restTouch.ToString(),
			"user_state02", (SaveData.instance.data.hammerPoint + 1).ToString(),
			"user_state03", SaveData.instance.data.hammerPoint.ToString(),
			"app_ver", ObveZa.MonoBehaviour.WWW.Json.Post.AppVer
		});
		json.Start();

		//ハンマーのくるくる戻りアニメ
		iTween.MoveTo(hammerSprite.gameObject, iTween.Hash(
			"x", hammerSpriteDefaultPos.x,
			"y", hammerSpriteDefaultPos.y,
			"islocal", true,
			"time", HammerAnimeTime,
			"easetype", iTween.EaseType.easeInOutQuad,
			"oncompletetarget", gameObject, "oncomplete", "HammerAnimeFinish"
		));


	}

	void HammerAnimeFinish()
	{
		// End of the chain: the hammer accepts taps again and resumes its idle swing.
		hammerAnimeFlag = false;
		hammerCollider.enabled = true;
		hammerBreathMove.enabled = true;
		hammerBreathMove.rotMoveRadius.z = 0.01F;
	}

	Block touchBlock;

	bool hammerAnimeFlag;
	int scaleNum;
	public float HammerAnimeTime = 0.5f;
	int ScaleNum = 3;//拡大の数

	void BuySuccessHammer()
	{
		// A purchase adds 3 hammers and saves at once.
		SaveData.instance.data.hammerPoint += 3;
		SaveData.instance.Save();
	}
	#endregion

	#region 虹玉
	public BuyDiamondButton rainbowButton;
	public BreathMove rainbowSprite;
	public UILabel restRainbowText;

	bool useRainbowFlagValue;

	/// <summary>
	/// Arming has no animation guard here. True swings the button, stops the board and plays each
	/// same-check block's particle in that block's color material; false undoes all of it.
	/// </summary>
	bool useRainbowFlag
	{
		get
		{
			return useRainbowFlagValue;
		}
		set
		{
			useRainbowFlagValue = value;
			if(value)
			{
				rainbowSprite.rotMoveRadius.z = 20;
				blockManager.stopFlag = true;
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					for(int x = 0; x < blockManager.blockTotalX; x++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag)
						{
							blockManager.blocks[y, x].bonusParticle.renderer.material = blockManager.particleMaterials[blockManager.blocks[y, x].blockColor];
							blockManager.blocks[y, x].bonusParticle.Play();
						}
					}
				}
			}
			else
			{
				rainbowSprite.rotMoveRadius.z = 0.1F;
				blockManager.stopFlag = false;
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					for(int x = 0; x < blockManager.blockTotalX; x++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag)
						{
							blockManager.blocks[y, x].bonusParticle.Stop();
						}
					}
				}
			}
		}
	}


	void OnClickRainbowButton()
	{
		if(SaveData.instance.data.rainbowPoint > 0)
		{
			useRainbowFlag = (useRainbowFlag) ? false : true;
		}
		else
		{
			rainbowButton.OpenBuyWindow();
		}
	}

	void UpdateRainbow()
	{
		restRainbowText.text = "x" + SaveData.instance.data.rainbowPoint;
		// A tap counts only within 50 pixels of some block, but the tapped block is not used; the
		// item converts a random block instead.
		if(useRainbowFlag && Input.GetMouseButtonUp(0))
		{
			Vector3 mousePos = Input.mousePosition;
			float dis = 1000000;
			float temp;
			for(int x = 0; x < blockManager.blockTotalX; x++)
			{
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					temp = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y, x].transform.position), mousePos);
					if(temp < dis)
					{
						dis = temp;
					}
				}
			}

			//完全な読み込みミスならからぶり
			if(dis > 50)
			{
				return;
			}

			//虹ブロックチェンジ
			for(int a = 0; a < 100; a++)
			{
				int x = Random.Range(0, blockManager.blockTotalX);
				int y = Random.Range(0, blockManager.blockTotalY);

				if(blockManager.blocks[y, x].type != (int)BlockManager.Type.Normal && a != 99)
				{
					continue;
				}

				//壊れる前提条件
				if(blockManager.blocks[y, x].releaseFlag || !blockManager.blockAttributeList[blockManager.blocks[y, x].type].releasePossible)
				{
					return;
				}

				blockManager.blocks[y, x].TypeChangeTweenStart((int)BlockManager.Type.SameColorRelease);

				//爆発パーティクル出現
				hammerParticle.transform.position = blockManager.blocks[y, x].transform.position;
				hammerParticle.Play();

				break;
			}

			// The rainbow is used up only after a conversion, and the history request rebuilds the
			// earlier count as rainbowPoint + 1.
			SaveData.instance.data.rainbowPoint--;
			useRainbowFlag = false;




			//ゲーム履歴虹玉
			ObveZa.MonoBehaviour.WWW.Json.JsonOperation json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
				"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserItems",
				new string[] {
			"device_id", Global.deviceId,
			"item_category", ((int)BuyDiamondWindow.Category.Rainbow).ToString(),
			"item_id", "1",
			"coin_type", WorldManager.GetStageNumberAsServer().ToString(),
			"coin_usage", "0",
			"coin_before", 0.ToString(),
			"coin_after", 0.ToString(),
			"user_state01", restTouch.ToString(),
			"user_state02", (SaveData.instance.data.rainbowPoint + 1).ToString(),
			"user_state03", SaveData.instance.data.rainbowPoint.ToString(),
			"app_ver", ObveZa.MonoBehaviour.WWW.Json.Post.AppVer
		});
			json.Start();
		}
	}
	#endregion

	#region ダイヤモンド

	void OpenDiamondShopWindow()
	{
		diamondShopWindow.openFlag = true;
	}

	void UpdateDiamond()
	{
		for(int a = 0; a < shopDiamondList.Count; a++)
		{
			// Each diamond label in the shop list shows the saved total, refreshed on every frame.
			shopDiamondList[a].text = SaveData.instance.data.diamondPoint.ToString();
		}
	}

	#endregion

	#region つれてって券
	void UpdateContinue()
	{
		restContinueLabel.text = "x" + SaveData.instance.data.continuePoint;
		diamondLabel.text = SaveData.instance.data.diamondPoint.ToString();
	}

	void BuySccessContinueTicket()
	{
		SaveData.instance.data.continuePoint++;
		SaveData.instance.Save();
	}

	void Continue()
	{
		// A continue costs one ticket if any remain, else 10 diamonds; with neither, the diamond
		// shop opens.
		if(SaveData.instance.data.continuePoint > 0 || SaveData.instance.data.diamondPoint >= 10)
		{
			HideTimeUp();

			int continueBefore = SaveData.instance.data.continuePoint;
			if(SaveData.instance.data.continuePoint > 0)
			{
				SaveData.instance.data.continuePoint--;
			}
			else
			{
				SaveData.instance.data.diamondPoint -= 10;
			}

			// Leaves the result state: board, swaps and resultFlag are released so the checks run
			// again, and the continue count rises for the history requests.
			resultWindow.InitOpenAnimation();
			blockManager.stopFlag = false;
			resultFlag = false;
			blockManager.swapEndFlag = false;

			continueCount++;

			continueWindow.openFlag = false;



			// Timed stages get 15 more seconds, and stages with a move limit have their moves set
			// to exactly 5, not added to.
			if(timeGauge.maxTime > 0)
			{
				timeGauge.AddTime(15, true);
			}
			if(restTouchTotal > 0)
			{
				restTouch = 5;
			}

			//ゲーム履歴つれてって券
			ObveZa.MonoBehaviour.WWW.Json.JsonOperation json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
				"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserItems",
				new string[] {
			"device_id", Global.deviceId,
			"item_category", ((int)BuyDiamondWindow.Category.ContinueTicket).ToString(),
			"item_id", "1",
			"coin_type", WorldManager.GetStageNumberAsServer().ToString(),
			"coin_usage", "0",
			"coin_before", 0.ToString(),
			"coin_after", 0.ToString(),
			"user_state01", restTouch.ToString(),
			"user_state02", continueBefore.ToString(),
			"user_state03", SaveData.instance.data.continuePoint.ToString(),
			"app_ver", ObveZa.MonoBehaviour.WWW.Json.Post.AppVer
		});
			json.Start();
		}
		//ダイヤモンドを所持していない場合はダイヤモンド購入ウィンドウを開く
		else
		{
			diamondShopWindow.Open();
		}
	}
	#endregion

	#region ライフ
	public UILabel restLifeLabel;
	public BuyDiamondButton lifeBuyButton;

	void InitLife()
	{
	}


	bool useLifeFlag;

	void UpdateLife()
	{
		restLifeLabel.text = "x" + SaveData.instance.data.chancePoint;
	}

	void UseLife()
	{
		// Only the first counted move in a play spends a life. useLifeFlag belongs to the
		// instance, so each stage load starts unspent.
		if(useLifeFlag == false)
		{
			SaveData.instance.data.chancePoint--;
			useLifeFlag = true;
		}
	}

	void BuySuccessLifePoint()
	{
		// A purchase adds 5 lives and saves at once.
		SaveData.instance.data.chancePoint += 5;
		SaveData.instance.Save();
	}
	#endregion

	public void OpenItemGetWindow(string getItemSpriteName, string getItemItemName, string getPowerText)
	{
		// The window needs children named GetItemSprite, GetItemName and GetPowerText.
		itemGetWindow.transform.FindChild("GetItemSprite").GetComponent<UISprite>().spriteName = getItemSpriteName;
		itemGetWindow.transform.FindChild("GetItemName").GetComponent<UILabel>().text = getItemItemName;
		itemGetWindow.transform.FindChild("GetPowerText").GetComponent<UILabel>().text = getPowerText;
		itemGetWindow.Open();
	}

	public MessageWindow itemGetWindow;

	/// <summary>
	/// Plays the diamond sound and opens the item window with the diamond sprite and localized
	/// texts; it grants nothing itself.
	/// </summary>
	public void CheckItemGet()
	{
		string itemName = string.Empty;
		string itemPower = string.Empty;

		if(MainManager.instance.GetLanguageIsJapanese(true))
		{
			itemName = "[FF0000]アイテム[000000]発見";
			itemPower = "[2255FF]たまご";
		}
		else
		{
			itemName = "[FF0000]Items [000000]found";
			itemPower = "[2255FF]Egg";
		}

		MainManager.instance.PlaySound(MainManager.SoundType.GetDiamond);
		OpenItemGetWindow(
			"diamond",
			itemName,
			itemPower
		);
	}

	void GetDiamond()
	{
		//プレイヤーのデータを保存
		SaveData.instance.data.diamondPoint++;
		SaveData.instance.Save();

		//加算、減算状態を記録する。
		BuyDiamondWindow.SendUserItemsData(
			(int)BuyDiamondWindow.Category.Diamond,
			(int)BuyDiamondWindow.ItemId.Get,
			WorldManager.GetStageNumberAsServer(),
			1,
			SaveData.instance.data.diamondPoint - 1,
			SaveData.instance.data.diamondPoint,
			0,
			0,
			0
		);
	}

	//2016/02/01 広告の追加
	public GameObject ad;

	void InitAd()
	{
		// The ad button appears once the saved star list holds 10 or more entries.
		if( 10 <= SaveData.instance.data.stageStars.Count )
			ad.SetActive(true);
	}
}
