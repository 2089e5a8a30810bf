/*
 * Holds the player's progress as one Data object on a single SaveData component reached through
 * the static instance. At startup it loads that data from two id-keyed tables, one of integers and
 * one of strings, and it writes the data back on pause, on quit and on demand. Awake sets global
 * device info, loads, then credits the time the app was closed to the life-refill and play-lock
 * timers. Update then feeds each frame's time to the same PassTime routine. When the play-lock
 * countdown ends, the lock stage advances, data is saved and an action record is sent over the
 * network. Item and achievement counters can also be packed into one underscore-joined string and
 * restored one index at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;


/// <summary>
/// Load and Save read mainManager's flags without a null check, so mainManager has to be assigned
/// before Awake runs.
/// </summary>
public class SaveData : MonoBehaviour
{
	// プレイ持ち越しキー
	public const string plesentIconActive_key = "plesentIconActive";

	/// <summary>
	/// Row ids of the integer table: each member's value is the Id that Load matches and the index
	/// that Save writes, so inserting a member in the middle shifts every later id. total must
	/// equal the member count (37, ids 0 to 36) because Save loops from 0 up to it.
	/// </summary>
	public enum tbl_data_int_index
	{
		user_id = 0,
		loginTotal,
		chancePoint,
		continuePoint,
		endressScore,
		hammerPoint,
		rainbowPoint,
		continueLoginTotal,
		totalLoginDay,
		muteFlag,
		notificationFlag,
		addchance,
		diamondPoint,
		slowPoint,
		bombPoint,
		crossPoint,
		catCapacityCurrent,
		level,
		playLockStage,
		playLockTimer,
		incentiveParam,
		facebookFirstLogin,
		continueLoginTotalCat,
		totalLoginDayCat,
		strokeAchieveId,
		eatAchieveId,
		loginDayAchieveId,
		catNumAchieveId,
		stageNumAchieveId,
		stageClearAchieveId,
		stageGameOverAchieveId,
		itemUseAchieveId,
		levelAchieveId,
		playTimeAchieveId,
		stageClearTotal,
		stageGameOverTotal,
		itemUseTotal,

		total = 37
	};

	/// <summary>
	/// Row ids of the string table, used the same way as the integer ids; total is 6, covering ids
	/// 0 to 5.
	/// </summary>
	public enum tbl_data_str_index
	{
		deviceId = 0,
		userName,
		playTime,
		addChanceTimer,
		logoutTime,			// 最終起動日時（Ticks）
		resisteredId,

		total = 6
	};

	// オブジェクト
	[SerializeField]
	MainManager mainManager;
	/// <summary>
	/// Database access for the data, stage and score rows; when it or its dbManager is null, Load,
	/// Save and StageSave do nothing.
	/// </summary>
	public ORMAccess oRMAccess;
	public ORMAccessMst oRMAccessMst;
	/// <summary>
	/// Set by the first SaveData to wake; the static helper and many methods here go through it
	/// rather than this.
	/// </summary>
	public static SaveData instance;
	public Mst_Level currentLevel;
	public Mst_Level nextLevel;
	public List<Mst_Cat> mst_catList = new List<Mst_Cat>();
	public List<Tbl_User_Item> tbl_user_catList = new List<Tbl_User_Item>();
	public bool levelMax;
	/// <summary>
	/// AddPlayLockStage sets this true and clears playLockFlag when a lock is lifted.
	/// </summary>
	public bool playUnlockFlag;
	public bool playLockFlag;
	public bool playLockTimerStopFlag;

	/// <summary>
	/// These defaults are what Load keeps for any field whose row is missing from the tables, e.g.
	/// chancePoint starts at chanceMax (5) and playLockTimer at InitLockTime (-1, countdown idle).
	/// </summary>
	[Serializable]
	public class Data
	{
		public int user_id = 0;
		public string deviceId;
		public string userName = string.Empty;
		public double playTime = 0;
		public int loginTotal = 0;
		public float addChanceTimer = 0f;
		public long logoutTime = 0;		// 最終起動日時（Ticks）

		public int chancePoint = SaveData.chanceMax;
		/// <summary>
		/// One entry per normal stage; its Count sets the severe play-lock thresholds, and
		/// JoinNormalStageStars concatenates it. The table loops in Load and Save neither read nor
		/// write it.
		/// </summary>
		public List<int> stageStars = new List<int>();
		public int endressScore = 0;
		public int continuePoint = 1;
		public int hammerPoint = 1;
		public int rainbowPoint = 0;
		public int continueLoginTotal = 0;
		public int totalLoginDay = 0;
		public List<RankingManager.RankList.Rank> localScoreList = new List<RankingManager.RankList.Rank>();

		public bool muteFlag = false;		// SE & BGM をMuteするかどうか
		public bool notificationFlag = false;	// プッシュ通知を行うかどうか

		/// <summary>
		/// Raises the life cap in PassTime: cap = chanceMax + addChance.
		/// </summary>
		public int addChance = 0;

		public int diamondPoint = 0;
		public int slowPoint = 0;
		public int bombPoint = 0;
		public int crossPoint = 0;

		public int catCapacityCurrent = 1;

		public int level = 1;

		public string resisteredId;

		public int incentiveParam = 0;
		public int facebookFirstLogin = 0;

		public int playLockStage = SaveData.playLockStageStart;				// プレイロック
		/// <summary>
		/// Only positive values count down in PassTime; InitLockTime (-1) is the idle value.
		/// </summary>
		public float playLockTimer = SaveData.InitLockTime;

		public int totalLoginDayCat = 0;				// 総ログイン日　※猫用
		public int continueLoginTotalCat = 0;		// 連続ログイン日　※猫用

		// 実績
		public int strokeAchieveId = 0;	// 撫でた時
		public int eatAchieveId = 0;	// 猫がご飯を食べた時
		public int loginDayAchieveId = 0;	// ログイン日数
		public int catNumAchieveId = 0;	// 猫の所持数
		public int stageNumAchieveId = 0;	// 開放しているステージ
		public int stageClearAchieveId = 0;	// ノーマルステージクリア数
		public int stageGameOverAchieveId = 0;	// ノーマルステージで失敗
		public int itemUseAchieveId = 0;	// アイテム使用数
		public int levelAchieveId = 0;	// レベル
		public int playTimeAchieveId = 0;	// 時間
		public int stageClearTotal = 0;	// 合計クリア数
		public int stageGameOverTotal = 0;	// 合計ゲームオーバー数
		public int itemUseTotal = 0;	// アイテム使用数
	}

	/// <summary>
	/// Star lists kept per difficulty, event stage and weekday set; no method in this class fills
	/// or saves them.
	/// </summary>
	[Serializable]
	public class StageStarsData
	{
		public List<int> difficult = new List<int>();

		public List<int> eventStage1 = new List<int>();
		public List<int> eventStage2 = new List<int>();
		public List<int> eventStage3 = new List<int>();
		public List<int> eventStage4 = new List<int>();
		public List<int> eventStage5 = new List<int>();

		public List<int> saturday_sunday = new List<int>();
		public List<int> monday = new List<int>();
		public List<int> tuesday = new List<int>();
		public List<int> wednesday = new List<int>();
		public List<int> thursday = new List<int>();
		public List<int> friday = new List<int>();
	}
	public StageStarsData stageStarsData;

	public Data data;
	/// <summary>
	/// Numbered from 1; the int value goes into the action record that AddPlayLockStage sends, and
	/// PassTime passes Time when the countdown ends.
	/// </summary>
	public enum PlayUnlockType
	{
		Time = 1,		// 時間経過で解除
		Star,			// スコアで解除
		Ticket,			// チケットで解除
		Diamond,		// ダイヤで解除
	}

	/// <summary>
	/// AwakeInstance runs first so that instance is set before Load writes through it. The static
	/// initFlag makes the global setup and load happen once per process, so a second SaveData,
	/// which AwakeInstance destroys, does not reload data or overwrite it.
	/// </summary>
	void Awake()
	{
		AwakeInstance();
		
		if ( initFlag ) {
			// InitGlobal must come before InitData, because Load falls back to Global.deviceId
			// when no device id was saved.
			InitGlobal();
			InitData();
			initFlag = false;
		}
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Real play time advances both timers here each frame; time spent closed is added once, in
		// InitData.
		PassTime( Time.deltaTime );
	}

	/// <summary>
	/// Lives refill one every addChanceTime seconds up to chanceMax plus addChance, and an armed play lock
	/// timer counts down to lift the lock.
	/// </summary>
	void PassTime( float seconds )
	{
		// Worked example: with addChance 0 the cap is 5; with 3 lives, 100 s left and 2500 s
		// passing, the timer drops to -2400. The loop then adds a life twice (timer -1200, then 0)
		// and stops at the cap, leaving 5 lives.
		int cap = chanceMax + data.addChance;
		if ( data.chancePoint >= cap ) {
			// At or above the cap the timer is held full at 1200 s, so a refill always takes a
			// full interval after a life is spent. This also covers chancePoint raised past the
			// cap by AddChancePoint.
			data.addChanceTimer = addChanceTime;
		} else {
			data.addChanceTimer -= seconds;
			// The loop adds several lives when seconds spans several intervals, which is how a
			// long closed period from InitData is credited in one call. The cap check stops it
			// even while the timer is still negative.
			while ( data.addChanceTimer <= 0 && data.chancePoint < cap ) {
				data.chancePoint++;
				data.addChanceTimer += addChanceTime;
			}
		}
		// Only a positive timer counts down, so the idle value -1 never triggers an unlock.
		if ( data.playLockTimer > 0 ) {
			data.playLockTimer -= seconds;
			if ( data.playLockTimer <= 0 ) {
				// AddPlayLockStage resets the timer to -1, so this fires once per countdown.
				AddPlayLockStage( PlayUnlockType.Time );
			}
		}
	}

	/// <summary>
	/// Only the pausing side saves, not the resume. Each Save also stamps logoutTime with the
	/// current time.
	/// </summary>
	void OnApplicationPause(bool pause)
    {
        if (pause)
        {
			Save();
        }
    }

	void OnApplicationQuit()
	{
		Save();
	}

	/// <summary>
	/// The first component wins. Destroy(this) removes only the duplicate component, not its
	/// GameObject, and Unity carries it out after the current update. The rest of the duplicate's
	/// Awake still runs, but initFlag is already false by then.
	/// </summary>
	void AwakeInstance()
	{
		if ( instance == null ) {
			instance = this;
		} else {
			GameObject.Destroy( this );
		}
	}

	/// <summary>
	/// Reads the count from instance rather than this. Count + 1 is the number of the next stage:
	/// with 89 entries the next stage is 90, which reaches playLockStageSevere and selects the
	/// severe star requirement.
	/// </summary>
	public float GetPlayLockStageUnlockStar()
	{
		if ( ( instance.data.stageStars.Count + 1 ) >= SaveData.playLockStageSevere ){
			return SaveData.playLockStageUnlockStarSevere;
		}
		return SaveData.playLockStageUnlockStar;
	}

	/// <summary>
	/// Same threshold as GetPlayLockStageUnlockStar. Below 89 entries the lock lasts one day (86400
	/// s); from 89 entries on it lasts two days (172800 s).
	/// </summary>
	public float GetPlayLockTime()
	{
		if ( ( instance.data.stageStars.Count + 1 ) >= SaveData.playLockStageSevere ){
			return SaveData.playLockTimeSevere;
		}
		return SaveData.playLockTime;
	}

	/// <summary>
	/// Lock stages go 35, then 60, then up by 15 each time (75, 90, and so on); e.g. stage 35
	/// becomes 60 and stage 60 becomes 75.
	/// </summary>
	public void AddPlayLockStage( PlayUnlockType playUnlockType )
	{
		// The stage before the advance is kept for the action record sent below.
		int beforeStage = data.playLockStage;
		if ( data.playLockStage == SaveData.playLockStageStart ) {
			data.playLockStage = SaveData.playLockStageSecond;
		} else {
			data.playLockStage += SaveData.playLockStageSpan;
		}
		instance.playLockFlag = false;
		// Puts the countdown back to idle, so PassTime stops counting until something sets a
		// positive time again.
		instance.data.playLockTimer = SaveData.InitLockTime;
		instance.playUnlockFlag = true;
		
		// Saved before the request starts, so the advanced stage is written to the tables first.
		instance.Save();
		
		// Records the unlock: the stage before the advance and the unlock type's number, along
		// with the device id and the app version.
		JsonOperation request = JsonManager.Create( "http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction",
		                                           "device_id", Global.deviceId,
		                                           "action_category", "9",
		                                           "action_state01", "" + beforeStage,
		                                           "action_state02", ((int)playUnlockType).ToString(),
		                                           "app_ver", Post.AppVer );
		request.Start();
	}

	void InitData()
	{
		// Load may return early (debug or clear flag, or no database); the offline credit below
		// then runs on whatever data already holds.
		Load();
		// The time the game was closed counts too.
		if ( data.logoutTime > 0 ) {
			// Ticks are 100-nanosecond units, so a stamp 12,000,000,000 ticks old is 1200 s,
			// exactly one life refill. The seconds are cast to float before PassTime.
			PassTime( (float)TimeSpan.FromTicks( DateTime.Now.Ticks - data.logoutTime ).TotalSeconds );
		}
	}

	/// <summary>
	/// Rebuilds data into a fresh Data, so any id missing from a table keeps the class default. Any
	/// Id outside the enum matches no case and is skipped.
	/// </summary>
	void Load()
	{
		if ( mainManager.debugFlag || mainManager.clearFlag || oRMAccess == null || oRMAccess.dbManager == null ) {
			return;
		}
		Data saveData = new Data();
		List<Tbl_Data_Int> dataInt = oRMAccess.GetDataInt();
		for ( int i = 0; i < dataInt.Count; i++ ) {
			switch ( (tbl_data_int_index)dataInt[i].Id ) {
			case tbl_data_int_index.user_id:					saveData.user_id = dataInt[i].Data;						break;
			case tbl_data_int_index.loginTotal:					saveData.loginTotal = dataInt[i].Data;					break;
			case tbl_data_int_index.chancePoint:				saveData.chancePoint = dataInt[i].Data;					break;
			case tbl_data_int_index.continuePoint:				saveData.continuePoint = dataInt[i].Data;				break;
			case tbl_data_int_index.endressScore:				saveData.endressScore = dataInt[i].Data;				break;
			case tbl_data_int_index.hammerPoint:				saveData.hammerPoint = dataInt[i].Data;					break;
			case tbl_data_int_index.rainbowPoint:				saveData.rainbowPoint = dataInt[i].Data;				break;
			case tbl_data_int_index.continueLoginTotal:			saveData.continueLoginTotal = dataInt[i].Data;			break;
			case tbl_data_int_index.totalLoginDay:				saveData.totalLoginDay = dataInt[i].Data;				break;
			// The flags are stored inverted: 0 means true and any other value means false. This
			// matches Save, which writes 0 for true and 1 for false.
			case tbl_data_int_index.muteFlag:					if ( dataInt[i].Data == 0 ){ saveData.muteFlag = true;	} else { saveData.muteFlag = false;	}	break;
			case tbl_data_int_index.notificationFlag:			if ( dataInt[i].Data == 0 ){ saveData.notificationFlag = true;	} else { saveData.notificationFlag = false;	}	break;
			case tbl_data_int_index.addchance:					saveData.addChance = dataInt[i].Data;					break;
			case tbl_data_int_index.diamondPoint:				saveData.diamondPoint = dataInt[i].Data;				break;
			case tbl_data_int_index.slowPoint:					saveData.slowPoint = dataInt[i].Data;					break;
			case tbl_data_int_index.bombPoint:					saveData.bombPoint = dataInt[i].Data;					break;
			case tbl_data_int_index.crossPoint:					saveData.crossPoint = dataInt[i].Data;					break;
			case tbl_data_int_index.catCapacityCurrent:			saveData.catCapacityCurrent = dataInt[i].Data;			break;
			case tbl_data_int_index.level:						saveData.level = dataInt[i].Data;						break;
			case tbl_data_int_index.playLockStage:				saveData.playLockStage = dataInt[i].Data;				break;
			// The timer comes back as a whole number of seconds, because Save drops the fraction;
			// a stored -1 is the idle value.
			case tbl_data_int_index.playLockTimer:				saveData.playLockTimer = dataInt[i].Data;				break;
			case tbl_data_int_index.incentiveParam:				saveData.incentiveParam = dataInt[i].Data;				break;
			case tbl_data_int_index.facebookFirstLogin:			saveData.facebookFirstLogin = dataInt[i].Data;			break;
			case tbl_data_int_index.continueLoginTotalCat:		saveData.continueLoginTotalCat = dataInt[i].Data;		break;
			case tbl_data_int_index.totalLoginDayCat:			saveData.totalLoginDayCat = dataInt[i].Data;			break;

			// 実績
			case tbl_data_int_index.strokeAchieveId:			saveData.strokeAchieveId = dataInt[i].Data;				break;
			case tbl_data_int_index.eatAchieveId:				saveData.eatAchieveId = dataInt[i].Data;				break;
			case tbl_data_int_index.loginDayAchieveId:			saveData.loginDayAchieveId = dataInt[i].Data;			break;
			case tbl_data_int_index.catNumAchieveId:			saveData.catNumAchieveId = dataInt[i].Data;				break;
			case tbl_data_int_index.stageNumAchieveId:			saveData.stageNumAchieveId = dataInt[i].Data;			break;
			case tbl_data_int_index.stageClearAchieveId:		saveData.stageClearAchieveId = dataInt[i].Data;			break;
			case tbl_data_int_index.stageGameOverAchieveId:		saveData.stageGameOverAchieveId = dataInt[i].Data;		break;
			case tbl_data_int_index.itemUseAchieveId:			saveData.itemUseAchieveId = dataInt[i].Data;			break;
			case tbl_data_int_index.levelAchieveId:				saveData.levelAchieveId = dataInt[i].Data;				break;
			case tbl_data_int_index.playTimeAchieveId:			saveData.playTimeAchieveId = dataInt[i].Data;			break;
			case tbl_data_int_index.stageClearTotal:			saveData.stageClearTotal = dataInt[i].Data;				break;
			case tbl_data_int_index.stageGameOverTotal:			saveData.stageGameOverTotal = dataInt[i].Data;			break;
			case tbl_data_int_index.itemUseTotal:				saveData.itemUseTotal = dataInt[i].Data;				break;
			}
		}
		
		List<Tbl_Data_Str> dataStr = oRMAccess.GetDataStr();
		for ( int i = 0; i < dataStr.Count; i++ ) {
			switch ( (tbl_data_str_index)dataStr[i].Id ) {
			case tbl_data_str_index.deviceId:					saveData.deviceId = dataStr[i].Data;									break;
			case tbl_data_str_index.userName:					saveData.userName = dataStr[i].Data;									break;
			// Parse uses the current culture, as ToString in Save does. A row that does not parse
			// throws and ends Load before data is replaced.
			case tbl_data_str_index.playTime:					saveData.playTime = double.Parse( dataStr[i].Data );					break;
			case tbl_data_str_index.addChanceTimer:				saveData.addChanceTimer = float.Parse( dataStr[i].Data );				break;
			case tbl_data_str_index.logoutTime:					saveData.logoutTime = long.Parse( dataStr[i].Data );					break;
			case tbl_data_str_index.resisteredId:				saveData.resisteredId = dataStr[i].Data;								break;
			}
		}

		if(saveData != null)
			instance.data = saveData;

		WorldManager.LoadStageData();
		
		WorldManager.InitDebugDevice();
		
		// A non-empty saved device id wins and overwrites the one InitGlobal set in
		// Global.deviceId. Otherwise the id InitGlobal found is copied in, and the next Save
		// writes it.
		if ( instance.data.deviceId != null && instance.data.deviceId.Length > 0 ) {
			Global.deviceId = instance.data.deviceId;
		} else {
			instance.data.deviceId = Global.deviceId;
		}
	}

	/// <summary>
	/// Writes one stage value straight to the database when one is present; otherwise the value is
	/// dropped.
	/// </summary>
	public void StageSave(int gameMode, int stage, int data)
	{
		if ( oRMAccess != null && oRMAccess.dbManager != null ) {
			oRMAccess.UpdateStage( gameMode, stage, data );
		}
	}

	/// <summary>
	/// The parameterless form used by pause, quit, AddChancePoint and AddPlayLockStage.
	/// </summary>
	public void Save()
	{
		Save( true );
	}

	/// <summary>
	/// Writes every integer row 0 to 36 and every string row 0 to 5 by its enum index. stageStars
	/// and the PlayerPrefs dialog flags are not part of this write.
	/// </summary>
	public void Save( bool commitFlag )
	{
		// Unlike Load, clearFlag does not stop a save.
		if (mainManager.debugFlag || oRMAccess == null || oRMAccess.dbManager == null) {
			return;
		}

		for ( int i = 0; i < (int)tbl_data_int_index.total; i++ ) {
			switch(i){
			case (int)tbl_data_int_index.user_id:					oRMAccess.UpdateDataInt(i, instance.data.user_id);					break;
			case (int)tbl_data_int_index.loginTotal:				oRMAccess.UpdateDataInt(i, instance.data.loginTotal);				break;
			case (int)tbl_data_int_index.chancePoint:				oRMAccess.UpdateDataInt(i, instance.data.chancePoint);				break;
			case (int)tbl_data_int_index.continuePoint:				oRMAccess.UpdateDataInt(i, instance.data.continuePoint);			break;
			case (int)tbl_data_int_index.endressScore:				oRMAccess.UpdateDataInt(i, instance.data.endressScore);				break;
			case (int)tbl_data_int_index.hammerPoint:				oRMAccess.UpdateDataInt(i, instance.data.hammerPoint);				break;
			case (int)tbl_data_int_index.rainbowPoint:				oRMAccess.UpdateDataInt(i, instance.data.rainbowPoint);				break;
			case (int)tbl_data_int_index.continueLoginTotal:		oRMAccess.UpdateDataInt(i, instance.data.continueLoginTotal);		break;
			case (int)tbl_data_int_index.totalLoginDay:				oRMAccess.UpdateDataInt(i, instance.data.totalLoginDay);			break;
			case (int)tbl_data_int_index.muteFlag:					if ( instance.data.muteFlag ){	oRMAccess.UpdateDataInt(i, 0);	} else { oRMAccess.UpdateDataInt(i, 1);	}	break;
			case (int)tbl_data_int_index.notificationFlag:			if ( instance.data.notificationFlag ){	oRMAccess.UpdateDataInt(i, 0);	} else { oRMAccess.UpdateDataInt(i, 1);	}	break;
			case (int)tbl_data_int_index.addchance:					oRMAccess.UpdateDataInt(i, instance.data.addChance);				break;
			case (int)tbl_data_int_index.diamondPoint:				oRMAccess.UpdateDataInt(i, instance.data.diamondPoint);				break;
			case (int)tbl_data_int_index.slowPoint:					oRMAccess.UpdateDataInt(i, instance.data.slowPoint);				break;
			case (int)tbl_data_int_index.bombPoint:					oRMAccess.UpdateDataInt(i, instance.data.bombPoint);				break;
			case (int)tbl_data_int_index.crossPoint:				oRMAccess.UpdateDataInt(i, instance.data.crossPoint);				break;
			case (int)tbl_data_int_index.catCapacityCurrent:		oRMAccess.UpdateDataInt(i, instance.data.catCapacityCurrent);		break;
			case (int)tbl_data_int_index.level:						oRMAccess.UpdateDataInt(i, instance.data.level);					break;
			case (int)tbl_data_int_index.playLockStage:				oRMAccess.UpdateDataInt(i, instance.data.playLockStage);			break;
			// Truncated to whole seconds: 86399.7 is stored as 86399, and -1 stays -1.
			case (int)tbl_data_int_index.playLockTimer:				oRMAccess.UpdateDataInt(i, (int)instance.data.playLockTimer);		break;
			case (int)tbl_data_int_index.incentiveParam:			oRMAccess.UpdateDataInt(i, instance.data.incentiveParam);			break;
			case (int)tbl_data_int_index.facebookFirstLogin:		oRMAccess.UpdateDataInt(i, instance.data.facebookFirstLogin);		break;
			case (int)tbl_data_int_index.continueLoginTotalCat:		oRMAccess.UpdateDataInt(i, instance.data.continueLoginTotalCat);	break;
			case (int)tbl_data_int_index.totalLoginDayCat:			oRMAccess.UpdateDataInt(i, instance.data.totalLoginDayCat);			break;
			// 実績
			case (int)tbl_data_int_index.strokeAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.strokeAchieveId);			break;
			case (int)tbl_data_int_index.eatAchieveId:				oRMAccess.UpdateDataInt(i, instance.data.eatAchieveId);				break;
			case (int)tbl_data_int_index.loginDayAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.loginDayAchieveId);		break;
			case (int)tbl_data_int_index.catNumAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.catNumAchieveId);			break;
			case (int)tbl_data_int_index.stageNumAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.stageNumAchieveId);		break;
			case (int)tbl_data_int_index.stageClearAchieveId:		oRMAccess.UpdateDataInt(i, instance.data.stageClearAchieveId);		break;
			case (int)tbl_data_int_index.stageGameOverAchieveId:	oRMAccess.UpdateDataInt(i, instance.data.stageGameOverAchieveId);	break;
			case (int)tbl_data_int_index.itemUseAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.itemUseAchieveId);			break;
			case (int)tbl_data_int_index.levelAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.levelAchieveId);			break;
			case (int)tbl_data_int_index.playTimeAchieveId:			oRMAccess.UpdateDataInt(i, instance.data.playTimeAchieveId);		break;
			case (int)tbl_data_int_index.stageClearTotal:			oRMAccess.UpdateDataInt(i, instance.data.stageClearTotal);			break;
			case (int)tbl_data_int_index.stageGameOverTotal:		oRMAccess.UpdateDataInt(i, instance.data.stageGameOverTotal);		break;
			case (int)tbl_data_int_index.itemUseTotal:				oRMAccess.UpdateDataInt(i, instance.data.itemUseTotal);				break;
			}
		}

		for ( int i = 0; i < (int)tbl_data_str_index.total; i++ ) {
			switch(i){
			case (int)tbl_data_str_index.deviceId:					oRMAccess.UpdateDataStr(i, instance.data.deviceId);					break;
			case (int)tbl_data_str_index.userName:					oRMAccess.UpdateDataStr(i, instance.data.userName);					break;
			case (int)tbl_data_str_index.playTime:					oRMAccess.UpdateDataStr(i, instance.data.playTime.ToString());		break;
			case (int)tbl_data_str_index.addChanceTimer:			oRMAccess.UpdateDataStr(i, instance.data.addChanceTimer.ToString());	break;
			// Stamps the current time rather than data.logoutTime, so every save marks the moment
			// from which the next launch's InitData measures closed time.
			case (int)tbl_data_str_index.logoutTime:				oRMAccess.UpdateDataStr(i, DateTime.Now.Ticks.ToString());			break;
			case (int)tbl_data_str_index.resisteredId:				oRMAccess.UpdateDataStr(i, instance.data.resisteredId);				break;
			}
		}
	}

	public void Commit()
	{

	}

	public void ScoreSave( int score )
	{
		oRMAccess.UpdateDataScore(score);
	}

	public List<Tbl_Score> GetScore()
	{
		return oRMAccess.GetDataScore();
	}

	// ダイアログOKイベント　個別に消えるようにリストを管理する
	public static readonly string dialogOkIdListKey = "dialog_ok_id_list_Key";
	/// <summary>
	/// The key is the prefix plus the index, e.g. index 3 uses dialog_ok_id_list_Key3; true is
	/// stored as 1 and false as 0.
	/// </summary>
	public void SaveDialogOkIdList( int index, bool flag )
	{
		if ( !PlayerPrefs.HasKey( SaveData.dialogOkIdListKey + index ) ) {
			PlayerPrefs.SetInt( SaveData.dialogOkIdListKey + index, 0 );
		}
		
		PlayerPrefs.SetInt( SaveData.dialogOkIdListKey + index, flag ? 1 : 0 );
	}

	/// <summary>
	/// An index that was never set reads as false, and the read itself creates its key with 0.
	/// </summary>
	public bool GetDialogOkIdList( int index )
	{
		if ( !PlayerPrefs.HasKey( SaveData.dialogOkIdListKey + index ) ) {
			PlayerPrefs.SetInt( SaveData.dialogOkIdListKey + index, 0 );
		}
		
		return PlayerPrefs.GetInt( SaveData.dialogOkIdListKey + index ) >= 1 ? true : false;
	}

	// セーブ初期化処理
	static bool initFlag = true;
	/// <summary>
	/// Global.deviceId comes from UserData.DeviceId and falls back to the UserData MacAddress value
	/// when that is null or empty. Load may later replace it with the id saved on the device.
	/// </summary>
	void InitGlobal()
	{
		Global.mono = this;
		Global.deviceId = Cross.Android.UserData.DeviceId;
		if ( string.IsNullOrEmpty(Global.deviceId) ) {
			Global.deviceId = Cross.Android.UserData.MacAddress;
		}
		Global.country = Cross.Android.UserData.CountryCode;
		Debug.Log( "deviceId = " + Global.deviceId );
		Debug.Log( "country = " + Global.country );
	}

	/// <summary>
	/// The base life cap; PassTime adds data.addChance on top of it.
	/// </summary>
	public const int chanceMax = 5;
	/// <summary>
	/// Seconds per life refill, which is 20 minutes.
	/// </summary>
	public const float addChanceTime = 1200f;

	/// <summary>
	/// Adds without clamping, so lives can go past the cap; PassTime then just holds the timer full
	/// until they drop below it. A negative add spends lives. Does nothing before any SaveData has
	/// woken.
	/// </summary>
	public static void AddChancePoint( int add )
	{
		if ( instance == null ) {
			return;
		}
		instance.data.chancePoint += add;
		instance.Save();
	}

	public const int catCapacityMax = 8;
	/// <summary>
	/// Play-lock stage numbers: the lock starts at 35, jumps to 60, then steps by 15, and the
	/// severe tier begins at stage 90.
	/// </summary>
	public const int playLockStageStart = 35;
	public const int playLockStageSecond = 60;
	public const int playLockStageSpan = 15;
	public const int playLockStageSevere = 90;
	public const float playLockStageUnlockStar = 2.6999998f;
	public const float playLockStageUnlockStarSevere = 2.85f;
	public const float playLockTime = 24 * 60 * 60;		// 1日
	public const float playLockTimeSevere = 48 * 60 * 60;	// 2日
	/// <summary>
	/// Any value at or below zero leaves PassTime's countdown idle.
	/// </summary>
	public const float InitLockTime = -1f;

	/// <summary>
	/// Digits are joined with no separator, e.g. stars [3, 2, 0] give "320"; an empty list gives an
	/// empty string.
	/// </summary>
	public string JoinNormalStageStars()
	{
		string normalStageStars = string.Empty;
		for(int i = 0, max = data.stageStars.Count; i < max; ++i)
		{
			normalStageStars += data.stageStars[i];
		}
		return normalStageStars;
	}

	/// <summary>
	/// Joins 31 counters with underscores in a fixed order. Position i of the result is the field
	/// that SetUserItems sets for index i, so the two lists must change together. playTime is
	/// truncated to an int.
	/// </summary>
	public string JoinUserItems()
	{
		string itemStr = string.Empty;
		itemStr += data.continuePoint;
		itemStr += "_" + data.hammerPoint;
		itemStr += "_" + data.rainbowPoint;
		itemStr += "_" + data.addChance;
		itemStr += "_" + data.diamondPoint;
		itemStr += "_" + data.slowPoint;
		itemStr += "_" + data.bombPoint;
		itemStr += "_" + data.crossPoint;
		itemStr += "_" + data.playLockStage;
		itemStr += "_" + data.catCapacityCurrent;
		itemStr += "_" + data.incentiveParam;
		itemStr += "_" + data.facebookFirstLogin;
		itemStr += "_" + data.chancePoint;
		itemStr += "_" + data.strokeAchieveId;
		itemStr += "_" + data.eatAchieveId;
		itemStr += "_" + (int)data.playTime;
		itemStr += "_" + data.totalLoginDay;
		itemStr += "_" + data.continueLoginTotal;
		itemStr += "_" + data.totalLoginDayCat;
		itemStr += "_" + data.continueLoginTotalCat;
		itemStr += "_" + data.loginDayAchieveId;
		itemStr += "_" + data.catNumAchieveId;
		itemStr += "_" + data.stageNumAchieveId;
		itemStr += "_" + data.stageClearAchieveId;
		itemStr += "_" + data.stageGameOverAchieveId;
		itemStr += "_" + data.itemUseAchieveId;
		itemStr += "_" + data.levelAchieveId;
		itemStr += "_" + data.playTimeAchieveId;
		itemStr += "_" + data.stageClearTotal;
		itemStr += "_" + data.stageGameOverTotal;
		itemStr += "_" + data.itemUseTotal;
		
		return itemStr;
	}

	/// <summary>
	/// Sets one counter by its position in JoinUserItems, e.g. index 12 sets chancePoint; indexes
	/// outside 0 to 30 are ignored. Nothing is saved here; the change reaches the tables on the
	/// next Save.
	/// </summary>
	public void SetUserItems( int index, int itemNum )
	{
		switch(index)
		{
		case 0: instance.data.continuePoint = itemNum; break;
		case 1: instance.data.hammerPoint = itemNum; break;
		case 2: instance.data.rainbowPoint = itemNum; break;
		case 3: instance.data.addChance = itemNum; break;
		case 4: instance.data.diamondPoint = itemNum; break;
		case 5: instance.data.slowPoint = itemNum; break;
		case 6: instance.data.bombPoint = itemNum; break;
		case 7: instance.data.crossPoint = itemNum; break;
		case 8: instance.data.playLockStage = itemNum; break;
		case 9: instance.data.catCapacityCurrent = itemNum; break;
		case 10: instance.data.incentiveParam = itemNum; break;
		case 11: instance.data.facebookFirstLogin = itemNum; break;
		case 12: instance.data.chancePoint = itemNum; break;
		case 13: instance.data.strokeAchieveId = itemNum; break;
		case 14: instance.data.eatAchieveId = itemNum; break;
		case 15: instance.data.playTime = itemNum; break;
		case 16: instance.data.totalLoginDay = itemNum; break;
		case 17: instance.data.continueLoginTotal = itemNum; break;
		case 18: instance.data.totalLoginDayCat = itemNum; break;
		case 19: instance.data.continueLoginTotalCat = itemNum; break;
		case 20: instance.data.loginDayAchieveId = itemNum; break;
		case 21: instance.data.catNumAchieveId = itemNum; break;
		case 22: instance.data.stageNumAchieveId = itemNum; break;
		case 23: instance.data.stageClearAchieveId = itemNum; break;
		case 24: instance.data.stageGameOverAchieveId = itemNum; break;
		case 25: instance.data.itemUseAchieveId = itemNum; break;
		case 26: instance.data.levelAchieveId = itemNum; break;
		case 27: instance.data.playTimeAchieveId = itemNum; break;
		case 28: instance.data.stageClearTotal = itemNum; break;
		case 29: instance.data.stageGameOverTotal = itemNum; break;
		case 30: instance.data.itemUseTotal = itemNum; break;
		}
	}
}
