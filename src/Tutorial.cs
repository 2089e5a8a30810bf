/*
 * Runs the scripted first-play lessons of a match-three stage. It picks the lesson for the current
 * stage, shows a message window, lifts chosen sprites by raising their depth, limits which blocks
 * accept taps, and animates a pointing-finger model. Init runs every stage initializer, and the
 * one whose stage matches takes over: it points updateFunc at its per-frame step and registers its
 * own private methods by name in the block and stage managers' callback lists. Combo callbacks
 * raise the shared count, the swap callback sets swapSuccess, and judge callbacks restore depths
 * and taps or move updateFunc on. Update calls the current step and then the finger animation
 * every frame, and stage-clear callbacks for stages 1, 2 and 7 send a user-action record.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;
using System.Collections.Generic;
using System;
public class Tutorial : MonoBehaviour {

	public StageModeManager stageModeManager;
	public BlockManager blockManager;
	public MessageWindow messageWindow;
	/// <summary>
	/// Moved up by 225 units in the score and hammer steps and by 281 in the time-limit step. Other
	/// lessons leave the message where the scene placed it.
	/// </summary>
	public GameObject messageObject;
	public GameObject fillter;
	/// <summary>
	/// Only the hammer lesson touches this, hiding it while that lesson runs.
	/// </summary>
	public GameObject menuFillter;

	private Vector3 vecTemp;
	/// <summary>
	/// Number of finished combos, raised by the ComboFinish callbacks. Steps compare it with 1, 2
	/// or 3 to pick the next step, and this class only ever increases it.
	/// </summary>
	private int count;
	/// <summary>
	/// One-shot request: an initializer sets it, and the next step call raises its highlighted
	/// blocks once and clears it.
	/// </summary>
	private bool flag;
	/// <summary>
	/// Holds the most recent user-action request started on stage clear.
	/// </summary>
	private JsonOperation operation;

	//指の手本
	private bool fingerMoveFlag;
	/// <summary>
	/// Seconds into the current one-second finger cycle, wrapped back to 0 once it passes 1.
	/// </summary>
	private float fingerMoveLoopTimer;
	/// <summary>
	/// Finger sprites that move as a trailing chain, each later one lagging the previous by 0.2
	/// seconds.
	/// </summary>
	public List<UISprite> fingerList = new List<UISprite>();
	public GameObject fingers;
	/// <summary>
	/// Local start and goal points of the finger slide, set by SetFinger and read by UpdateFinger.
	/// </summary>
	private Vector3 fingerStartPosition;
	private Vector3 fingerGoalPosition;

	/// <summary>
	/// Current per-frame lesson step. It is UpdateDummy when no lesson is active; steps replace it
	/// to move forward, and judge callbacks set it back to UpdateDummy to finish.
	/// </summary>
	private System.Action updateFunc;

	/// <summary>
	/// Swap callback most recently added to the block manager. SwapSuccessTutorial removes this
	/// exact instance from the list, then locks every block through SetForgive(false). Each new
	/// registration overwrites the field, so only the newest entry is removed.
	/// </summary>
	private CallMethod swapSuccessCallMethod;
	/// <summary>
	/// Set to true by SwapSuccessTutorial after a guided swap, and only ever set to true in this
	/// class. While it is true, the steps that check it skip re-lighting the hint pair and
	/// reopening the message.
	/// </summary>
	private bool swapSuccess;

	//ハンマーの残り数
	private int hammerPoint;

	//チュートリアル
	void Start () {
		// Gives Update a no-op step so it can run before Init is called.
		updateFunc = UpdateDummy;
	}
	//チュートリアルを読み込む
	public void Init(){
		// Starts from no lesson and a closed message, so a stage with no matching lesson shows
		// nothing.
		updateFunc = UpdateDummy;
		messageWindow.openFlag = false;

		//通常プレイのチュートリアル雛形
		if (WorldManager.worldMode != WorldManager.Mode.Normal || StageData.EndlessEventFlag) {
			// Lessons run only in normal world mode and outside the endless event.
			return;
		}
		// Stages below 8 hide the hammer; several lessons also hide it again in their own
		// initializers.
		if(StageData.stageNumber<8){
			//ハンマーを表示しない
			stageModeManager.hammerObject.SetActive(false);
		}
		//英語版は文字の大きさを調整
		if(Global.country != "JP"){
			// Any country code other than JP sets the message text scale to 18 by 20.
			messageWindow.textMesh.transform.localScale = new Vector3(18f,20f,1f);
		}
		// Each initializer checks its own stage (1, 2, 7, 3, 4, 6, 8, 10, 34) and returns unless
		// the stage matches and stageStars holds fewer entries than that number. The numbers all
		// differ, so at most one of them assigns updateFunc and the call order does not matter.
		InitTutorial001();
		InitTutorial002();
		InitTutorial003();
		TutorialSame4();
		TutorialBomb();
		TutorialSpecial();
		TutorialHammer();
		InitTutorial010();
		InitTutorial037();
	}

	void Update () {
		// The step runs first, so a step that hides the fingers stops their animation in the same
		// frame.
		updateFunc();
		UpdateFinger();
	}
	private void UpdateDummy(){
	}
	//指先の動き
	private void UpdateFinger(){
		// There is nothing to animate when no finger model is assigned or it is hidden.
		if(fingers == null || !fingers.activeSelf){
			return;
		}
		//1秒が1ループ
		if(fingerMoveFlag){
			// Advances the one-second cycle. Example: at 60 frames per second the timer passes 1
			// after about 61 frames and restarts from 0.
			fingerMoveLoopTimer += Time.deltaTime;
			//一番下に達した
			if(fingerMoveLoopTimer > 1){
				fingerMoveLoopTimer = 0;
			}
			//各指の座標を更新
			for(int i=0;i<fingerList.Count;i++){
				// Finger i starts 0.2 s later than finger 0. At timer 0.5, finger 1 gets 0.3 and
				// sits 30% of the way to the goal, while finger 3 gets -0.1 and is clamped to 0.
				float loopTime = fingerMoveLoopTimer - 0.2f*i;
				//0から1への座標計算
				if(loopTime > 1){
					loopTime -= 1;
				}
				// A finger whose delay has not yet passed waits at the start point.
				if(loopTime < 0){
					loopTime = 0;
				}
				//始点から終点へかけて補間
				fingerList[i].transform.localPosition = fingerStartPosition + loopTime*(fingerGoalPosition - fingerStartPosition);
			}
		}
	}
	
	
	
	//指先を動かす
	private void SetFinger(Vector3 startPos,Vector3 goalPos,Vector3 rot,bool moveFlag){
		// Without a finger model, the lesson runs without the hand.
		if(fingers == null){
			return;
		}
		fingers.SetActive(true);
		// Every finger gets the start point and the same rotation, so they overlap until the
		// animation spreads them apart.
		for(int i=0;i<fingerList.Count;i++){
			fingerList[i].transform.localPosition = startPos;
			fingerList[i].transform.localEulerAngles = rot;
		}
		fingerStartPosition = startPos;
		fingerGoalPosition = goalPos;
		// With moveFlag false the fingers stay still at startPos and the goal is not used. The
		// timer restarts so a new slide begins from the start.
		fingerMoveFlag = moveFlag;
		fingerMoveLoopTimer = 0;
	}
	//1面の初期化
	private void InitTutorial001(){
		// Stage 1 lesson; it runs only while stageStars is still empty.
		if(StageData.stageNumber != 1 || SaveData.instance.data.stageStars.Count >= 1){
			return;
		}
		stageModeManager.hammerObject.SetActive(false);
		updateFunc = UpdateTutorial001;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "色を3つそろえよう！" : "Line up 3 marks.";
		// The hint delay drops to 0.1 while the guided swap is pending, and UpdateTutorial001 sets
		// it back to 5 after the first combo.
		blockManager.hintTime = 0.1f;
		// The finger slides down from y 43 to y -13.5, tilted 60 degrees about z.
		SetFinger(new Vector3(84,43,0),new Vector3(84,-13.5f,0),new Vector3(0,0,60),true);
		// Callbacks are registered by method name, and these private methods are reached only
		// through these entries. The swap entry is also stored so SwapSuccessTutorial can remove
		// it.
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorial001",string.Empty));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(gameObject,"ComboFinishTutorial001",string.Empty));
		stageModeManager.clearCallMethodList.Add(new CallMethod(gameObject,"FinishTutorial001",string.Empty));
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
	}
	private void UpdateTutorial001(){
		// Does nothing once the stage result is showing.
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 1){
			// The first finished combo moves on to the score step and restores the normal hint
			// delay. updateFunc is replaced, so this branch runs once.
			blockManager.hintTime = 5f;
			InitUpdateTutorial001_02();
			updateFunc = UpdateTutorial001_02;
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			// After the guided swap, the board stays as the swap and judge callbacks left it.
			return;
		}
		// The guided pair is rows 4 and 5 of column 5, a vertical swap; blocks is indexed [row,
		// column].
		blockManager.hintBlockA = blockManager.blocks[4,5];
		blockManager.hintBlockB = blockManager.blocks[5,5];
		// Until the guided swap succeeds, this step rewrites the depths and tap flags every frame.
		if(blockManager.hintBlockA != null){
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			// Row 5, columns 3 and 4 are lit beside the cell the moved block lands in.
			blockManager.blocks[5,3].sprite.depth = 20;
			blockManager.blocks[5,4].sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			// Only the two hint blocks accept taps, and every other block has catchForgive turned
			// off. The loop walks columns then rows and still indexes [row, column].
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0){
			// The message reopens each frame only while nothing has been cleared and no combo is
			// running, so a closed window comes back until the first match.
			messageWindow.openFlag = true;
		}
	}
	private void InitUpdateTutorial001_02(){
		// Does not reopen the message once the result is showing.
		if(stageModeManager.resultFlag){
			return;
		}
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "スコアを稼ごう！" : "Let's increase the score.";
		// The message moves up 225 units and a still finger points at (219, 320) while the score
		// message shows.
		messageObject.transform.localPosition = Vector3.up*225;
		SetFinger(new Vector3(219,320,0),Vector3.zero,Vector3.zero,false);
		flag = true;
	}
	private void UpdateTutorial001_02(){
		// The first tap while the message is open closes it and drops plated blocks back to depth
		// 0.
		if(messageWindow.openFlag && Input.GetMouseButtonDown(0)){
			messageWindow.openFlag = false;
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					if(blockManager.blocks[i,j].plateLife > 0){
						blockManager.blocks[i,j].sprite.depth = 0;
					}
				}
			}
		}
	}
	/// <summary>
	/// Judge callback: returns every block to depth 0, re-enables taps everywhere and closes the
	/// message, undoing the highlight from UpdateTutorial001.
	/// </summary>
	private void JudgeTimingTutorial001(){
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
	}
	private void ComboFinishTutorial001(){
		// Each finished combo adds one; UpdateTutorial001 moves on when this reaches 1.
		count++;
	}
	//1面終了
	private void FinishTutorial001(){
		// Sends action category 1 with the device id while stageStars has at most one entry at
		// clear time; with more entries nothing is sent.
		if(SaveData.instance.data.stageStars.Count <= 1){
			operation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction"
				,"device_id",Global.deviceId,
				"action_category","1");
			operation.Start();
		}
	}
	//2面の初期化
	private void InitTutorial002(){
		// Stage 2 lesson; it runs only while stageStars has fewer than 2 entries.
		if(StageData.stageNumber != 2 || SaveData.instance.data.stageStars.Count >= 2){
			return;
		}
		InitUpdateTutorial002();
		updateFunc = UpdateTutorial002;
		stageModeManager.clearCallMethodList.Add(new CallMethod(gameObject,"FinishTutorial002",string.Empty));
	}
	private void InitUpdateTutorial002(){
		if(stageModeManager.resultFlag){
			return;
		}
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "後ろのパネルを壊そう！" : "Break the background panel.";
		flag = true;
	}
	private void UpdateTutorial002(){
		// On the first call, plated blocks are raised once: each block at 21 over its plate at 20.
		if(flag){
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					if(blockManager.blocks[i,j].plateLife > 0){
						blockManager.blocks[i,j].sprite.depth = 21;
						blockManager.blocks[i,j].plateSprite.depth = 20;
					}
				}
			}			
			flag = false;
		}
		// The first tap closes the message and returns plated blocks to 0 with plates at -1, below
		// their blocks.
		if(messageWindow.openFlag && Input.GetMouseButtonDown(0)){
			messageWindow.openFlag = false;
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					if(blockManager.blocks[i,j].plateLife > 0){
						blockManager.blocks[i,j].sprite.depth = 0;
						blockManager.blocks[i,j].plateSprite.depth = -1;
					}
				}
			}
		}
	}
	//2面終了
	private void FinishTutorial002(){
		// Sends action category 2 while stageStars has at most two entries.
		if(SaveData.instance.data.stageStars.Count <= 2){
			operation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction"
				,"device_id",Global.deviceId,
				"action_category","2");
			operation.Start();
		}
	}
	//3面の初期化
	private void InitTutorial003(){
		// Stage 7 lesson, running while stageStars has fewer than 7 entries.
		if(StageData.stageNumber != 7 || SaveData.instance.data.stageStars.Count >= 7){
			return;
		}
		updateFunc = UpdateTutorial003;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "アイテムを一番下に落とそう！" : "Drop the items to the bottom.";
		flag = true;
		stageModeManager.clearCallMethodList.Add(new CallMethod(gameObject,"FinishTutorial003",string.Empty));
	}
	private void UpdateTutorial003(){
		if(flag){
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					// Looks up each block's attribute by its type number and raises the blocks
					// whose attribute has clearBlockFlag set.
					if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].clearBlockFlag){
						blockManager.blocks[i,j].sprite.depth = 21;
					}
				}
			}			
			flag = false;
		}
		if(messageWindow.openFlag && Input.GetMouseButtonDown(0)){
			messageWindow.openFlag = false;
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					// The tap that closes the message lowers every block, not only the raised
					// ones.
					blockManager.blocks[i,j].sprite.depth = 0;
				}
			}
		}
	}
	private void FinishTutorial003(){
		// Sends action category 3 while stageStars has at most seven entries.
		if(SaveData.instance.data.stageStars.Count <= 7){
			operation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/history/insertUserAction"
				,"device_id",Global.deviceId,
				"action_category","3");
			operation.Start();
		}
	}
	//障害物
	private void InitTutorial004(){
		// Checks stage 10 with fewer than 10 star entries, the same test InitTutorial010 uses.
		if(StageData.stageNumber != 10 || SaveData.instance.data.stageStars.Count >= 10){
			return;
		}
		updateFunc = UpdateTutorial004;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "敵の隣のブロックを壊そう！" : "Let's break the block next to the enemy.";
		flag = true;
	}
	private void UpdateTutorial004(){
		if(flag){
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].enemyFlag){
						// Each enemy and its four neighbours are raised. The bounds checks keep
						// lookups inside the grid, so an enemy on row 0 skips row i-1 and one on
						// the last column skips j+1.
						blockManager.blocks[i,j].sprite.depth = 21;
						//四方のブロックを見えるように
						if(i < blockManager.blockTotalY-1){
							blockManager.blocks[i+1,j].sprite.depth = 21;
						}
						if(i > 0){
							blockManager.blocks[i-1,j].sprite.depth = 21;
						}
						if(j < blockManager.blockTotalX - 1){
							blockManager.blocks[i,j+1].sprite.depth = 21;
						}
						if(j > 0){
							blockManager.blocks[i,j-1].sprite.depth = 21;
						}
					}
				}
			}			
			flag = false;
		}
		// A tap closes the message and lowers every block to 0.
		if(messageWindow.openFlag && Input.GetMouseButtonDown(0)){
			messageWindow.openFlag = false;
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					blockManager.blocks[i,j].sprite.depth = 0;
				}
			}
		}
	}
	//横4つ消し
	private void TutorialSame4(){
		// Stage 3 lesson, split into four steps that each wait for one more combo.
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3){
			return;
		}
		//ハンマーを表示しない
		stageModeManager.hammerObject.SetActive(false);
		updateFunc = UpdateTutorialSame4;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "同じ色を縦に4つ揃えると縦消しブロックに変わるよ！" : "If 4 same color blocks are arranged horizontally, vertical-cutting block will appear!";
		// The finger slides right from x 188 to x 233; Vector3.forward*60 gives the same 60-degree
		// tilt as (0,0,60).
		SetFinger(new Vector3(188,-10,0),new Vector3(233,-10,0),Vector3.forward*60,true);
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialSame4",string.Empty));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(gameObject,"ComboFinishTutorialSame4",string.Empty));
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
	}
	private void UpdateTutorialSame4(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 1){
			// Count 1 leads to step 2, count 2 to step 3 and count 3 to step 4. Each step replaces
			// updateFunc, so each transition runs once.
			TutorialSame4_02();
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
		// The guided pair is row 5, columns 7 and 8, a sideways swap.
		blockManager.hintBlockA = blockManager.blocks[5,7];
		blockManager.hintBlockB = blockManager.blocks[5,8];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			blockManager.blocks[4,7].sprite.depth = 20;
			blockManager.blocks[6,7].sprite.depth = 20;
			// The hide sprite of (7,7) goes to 21, above that block's own sprite at 20.
			blockManager.blocks[7,7].hideSprite.depth = 21;
			blockManager.blocks[7,7].sprite.depth = 20;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//判定したら
	private void JudgeTimingTutorialSame4(){
		// Judge callback for stage 3: lowers every block and closes the message but leaves tap
		// flags to the next step.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
			}
		}
		messageWindow.openFlag = false;
	}
	//コンボが成立したら
	private void ComboFinishTutorialSame4(){
		// The stage 3 steps compare this combo count with 1, 2 and 3.
		count++;
	}
	//2回目
	private void TutorialSame4_02(){
		// Repeats the stage and star test before moving on, so the chain stops if it no longer
		// holds.
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3){
			return;
		}
		updateFunc = UpdateTutorialSame4_02;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "さっそく使ってみよう！" : "Let's use right away!";
		// Registers a fresh swap callback and stores it in swapSuccessCallMethod, replacing the
		// reference to the entry removed after the earlier swap.
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
		SetFinger(new Vector3(185,-113,0),new Vector3(185,-163,0),Vector3.forward*60,true);
		// The new pair is rows 7 and 8 of column 7, starting at the cell the previous step lit as
		// (7,7).
		blockManager.hintBlockA = blockManager.blocks[7,7];
		blockManager.hintBlockB = blockManager.blocks[8,7];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.blocks[7,7].sprite.depth = 20;
			blockManager.blocks[8,7].sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	private void UpdateTutorialSame4_02(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 2){
			// A second finished combo moves on to the third step.
			TutorialSame4_03();
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			// Skips re-lighting while swapSuccess is set.
			return;
		}
		// Keeps the pair and hint mark lifted; tap flags were set once by TutorialSame4_02.
		if(blockManager.hintBlockA != null){
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
	}
	//3回目
	private void TutorialSame4_03(){
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3){
			return;
		}
		updateFunc = UpdateTutorialSame4_03;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "同じ色を横に4つ揃えると横消しブロックに変わるよ！" : "If 4 same color blocks are arranged vertically, horizontal-cutting block will appear!";
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
		SetFinger(new Vector3(-77,-11,0),new Vector3(-77,-61,0),Vector3.forward*60,true);
		// The third pair is rows 5 and 6 of column 2, with row 6, columns 1, 3 and 4 lit beside
		// it.
		blockManager.hintBlockA = blockManager.blocks[5,2];
		blockManager.hintBlockB = blockManager.blocks[6,2];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.blocks[6,2].hideSprite.depth = 21;
			blockManager.blocks[6,1].sprite.depth = 20;
			blockManager.blocks[6,3].sprite.depth = 20;
			blockManager.blocks[6,4].sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	private void UpdateTutorialSame4_03(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 3){
			// A third finished combo moves on to the last stage 3 step.
			TutorialSame4_04();
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		if(blockManager.hintBlockA != null){
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
	}
	//4回目
	private void TutorialSame4_04(){
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3){
			return;
		}
		updateFunc = UpdateTutorialSame4_04;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "さっそく使ってみよう！" : "Let's use right away!";
		// Adds the judge callback that ends the stage 3 lesson. Nothing in this class removes the
		// earlier JudgeTimingTutorialSame4 entry, so that one also runs on each judge.
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialSame4_04",string.Empty));
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
		SetFinger(new Vector3(-25,-65,0),new Vector3(-25,-115,0),Vector3.forward*60,true);
		// The last pair is rows 6 and 7 of column 3. The hide sprites of (6,1) and (8,3) go to 21.
		blockManager.hintBlockA = blockManager.blocks[6,3];
		blockManager.hintBlockB = blockManager.blocks[7,3];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.blocks[6,2].sprite.depth = 20;
			blockManager.blocks[6,4].sprite.depth = 20;
			blockManager.blocks[6,1].hideSprite.depth = 21;
			blockManager.blocks[8,3].hideSprite.depth = 21;
			blockManager.hintMark.depth = 22;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//4回目の実行
	private void UpdateTutorialSame4_04(){
		// This step has no combo check; JudgeTimingTutorialSame4_04 ends it.
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		if(blockManager.hintBlockA != null){
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
	}
	//入れ替え成立
	private void JudgeTimingTutorialSame4_04(){
		// Ends the stage 3 lesson: the hint delay goes back to 5, updateFunc becomes a no-op, and
		// every block accepts taps again.
		blockManager.hintTime = 5;
		updateFunc = UpdateDummy;
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
	}
	//縦5つ消し
	private void TutorialSame5(){
		// Stage 5 lesson; it checks stage 5 with fewer than 5 star entries.
		if(StageData.stageNumber != 5 || SaveData.instance.data.stageStars.Count >= 5){
			return;
		}
		//ハンマーを表示しない
		stageModeManager.hammerObject.SetActive(false);
		updateFunc = UpdateTutorialSame5;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "同じ色を5つ揃えると\nレインボーブロックに変わるよ！" : "When 5 same color blocks are arranged together, rainbow block will appear!";
		// The finger slides down column 4 from y 43 to y -13.5.
		SetFinger(new Vector3(32,43,0),new Vector3(32,-13.5f,0),Vector3.forward*60,true);
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialSame5",string.Empty));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(gameObject,"ComboFinishTutorialSame5",string.Empty));
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
	}
	private void UpdateTutorialSame5(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 1){
			TutorialSame5_02();
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
		// The guided pair is rows 4 and 5 of column 4. Row 5, columns 2 to 6 are lit as the five
		// cells around the landing cell, with (5,4)'s hide sprite at 21.
		blockManager.hintBlockA = blockManager.blocks[4,4];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			blockManager.blocks[5,2].sprite.depth = 20;
			blockManager.blocks[5,3].sprite.depth = 20;
			blockManager.blocks[5,4].hideSprite.depth = 21;
			blockManager.blocks[5,5].sprite.depth = 20;
			blockManager.blocks[5,6].sprite.depth = 20;
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//2回目
	private void TutorialSame5_02(){
		if(StageData.stageNumber != 5 || SaveData.instance.data.stageStars.Count >= 5){
			return;
		}
		updateFunc = UpdateTutorialSame5_02;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "さっそく使ってみよう！" : "Let's use right away!";
		// Adds the judge callback that restores taps and the hint delay after the second swap.
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialSame5_02",string.Empty));
		SetFinger(new Vector3(32,43,0),new Vector3(32,-13.5f,0),Vector3.forward*60,true);
		blockManager.hintBlockA = blockManager.blocks[4,4];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	private void UpdateTutorialSame5_02(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 1){
			return;
		}
		// Keeps the pair and hint mark lifted while this step runs.
		if(blockManager.hintBlockA != null){
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
	}
	//スワップが成功したら呼ばれる
	private void SwapSuccessTutorial(){
		//すべてのブロックを入れ替え不可にする
		SetForgive(false);
		//スワップ系の呼び出しを消す
		blockManager.swapSuccessCallMethodList.Remove(swapSuccessCallMethod);
		//スワップ成功を記録
		swapSuccess = true;
	}
	//判定したら
	private void JudgeTimingTutorialSame5(){
		// Judge callback for the first stage 5 swap: lowers every block and closes the message.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
			}
		}
		messageWindow.openFlag = false;
	}
	//入れ替え成立
	private void JudgeTimingTutorialSame5_02(){
		// Judge callback that ends the stage 5 lesson: every block accepts taps, the message
		// closes and the hint delay returns to 5.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
		blockManager.hintTime = 5f;
	}
	//コンボが成立したら
	private void ComboFinishTutorialSame5(){
		// UpdateTutorialSame5 moves on when this count reaches 1.
		count++;
	}
	//十字消し
	private void TutorialBomb(){
		// Stage 4 lesson; it checks stage 4 with fewer than 4 star entries.
		if(StageData.stageNumber != 4 || SaveData.instance.data.stageStars.Count >= 4){
			return;
		}
		//ハンマーを表示しない
		stageModeManager.hammerObject.SetActive(false);
		updateFunc = UpdateTutorialBomb;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "縦と横にを3つずつ揃えると\n爆弾ブロックに変わるよ！" : "A bomb block will appear when 3 same color blocks are arranged both vertical and horizontal!";
		// The finger slides right from x -20 to x 32 at y -13.5.
		SetFinger(new Vector3(-20,-13.5f,0),new Vector3(32,-13.5f,0),Vector3.forward*60,true);
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialBomb",string.Empty));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(gameObject,"ComboFinishTutorialBomb",string.Empty));
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
	}
	private void UpdateTutorialBomb(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 1){
			TutorialBomb_02();
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
		// The guided pair is row 5, columns 3 and 4. Column 4 rows 3 and 4 and row 5 columns 5 and
		// 6 are lit around (5,4), with hide sprites on (5,4) and (6,4).
		blockManager.hintBlockA = blockManager.blocks[5,3];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			blockManager.blocks[3,4].sprite.depth = 20;
			blockManager.blocks[4,4].sprite.depth = 20;
			blockManager.blocks[5,4].hideSprite.depth = 21;
			blockManager.blocks[6,4].hideSprite.depth = 21;
			blockManager.blocks[5,5].sprite.depth = 20;
			blockManager.blocks[5,6].sprite.depth = 20;
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//2回目
	private void TutorialBomb_02(){
		if(StageData.stageNumber != 4 || SaveData.instance.data.stageStars.Count >= 4){
			return;
		}
		updateFunc = UpdateTutorialBomb_02;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "さっそく使ってみよう！" : "Let's use right away!";
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialBomb_02",string.Empty));
		// The second step's finger slides down column 4 from y -13.5 to y -65.5.
		SetFinger(new Vector3(32,-13.5f,0),new Vector3(32,-65.5f,0),Vector3.forward*60,true);
		// The second pair is rows 5 and 6 of column 4, with rows 7 and 8 of that column lit below.
		blockManager.hintBlockA = blockManager.blocks[5,4];
		blockManager.hintBlockB = blockManager.blocks[6,4];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.blocks[7,4].sprite.depth = 20;
			blockManager.blocks[8,4].sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	private void UpdateTutorialBomb_02(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップが成功した
		if(count >= 2){
			// Once count reaches 2 this step leaves the board alone.
			return;
		}
		if(blockManager.hintBlockA != null){
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
	}
	//判定したら
	private void JudgeTimingTutorialBomb(){
		// Judge callback for the first stage 4 swap: lowers every block and closes the message.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
			}
		}
		messageWindow.openFlag = false;
	}
	//入れ替え成立
	private void JudgeTimingTutorialBomb_02(){
		// Judge callback for the second stage 4 swap: every block accepts taps, the message closes
		// and the hint delay returns to 5.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
		blockManager.hintTime = 5f;
	}
	//コンボが成立したら
	private void ComboFinishTutorialBomb(){
		count++;
	}
	//特殊ブロック同士の交換
	private void TutorialSpecial(){
		// Stage 6 lesson; it checks stage 6 with fewer than 6 star entries.
		if(StageData.stageNumber != 6 || SaveData.instance.data.stageStars.Count >= 6){
			return;
		}
		//ハンマーを表示しない
		stageModeManager.hammerObject.SetActive(false);
		updateFunc = UpdateTutorialSpecial;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "特殊ブロック同士を交換してみよう！" : "Let's see impact by replacing special blocks each other!";
		SetFinger(new Vector3(32,-13.5f,0),new Vector3(32,-65.5f,0),Vector3.forward*60,true);
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorialSpecial",string.Empty));
		blockManager.swapSuccessCallMethodList.Add(swapSuccessCallMethod = new CallMethod(gameObject,"SwapSuccessTutorial",string.Empty));
	}
	private void UpdateTutorialSpecial(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
		// Here B is set before A: A is row 6 and B is row 5 of column 4, and both hide sprites go
		// to 21.
		blockManager.hintBlockB = blockManager.blocks[5,4];
		blockManager.hintBlockA = blockManager.blocks[6,4];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			blockManager.hintBlockB.hideSprite.depth = 21;
			blockManager.hintMark.depth = 22;
			//入れ替え候補
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//特殊ブロック同士で交換
	private void	UpdateTutorialSpecial2(){
		if(stageModeManager.resultFlag){
			return;
		}
		//何も消してない初めの場合だけ、説明を表示
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				// Every block whose type is not Normal is raised above the board.
				if(blockManager.blocks[i,j].type != (int)BlockManager.Type.Normal){
					blockManager.blocks[i,j].sprite.depth = 20;
					blockManager.blocks[i,j].hideSprite.depth = 21;
				}
			}
		}
		// The next tap while the message is open ends the lesson through
		// JudgeTimingTutorialSpecial2.
		if(messageWindow.openFlag && Input.GetMouseButtonDown(0)){
			JudgeTimingTutorialSpecial2();
		}
	}
	//判定したら
	private void JudgeTimingTutorialSpecial(){
		// Delegate equality: once updateFunc is back to UpdateDummy, this callback does nothing,
		// so judges after the lesson has ended leave the board alone.
		if(updateFunc == UpdateDummy){
			return;
		}
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].hideSprite.depth = 1;
			}
		}
		// Moves to the follow-up message. The window stays open with new text, the fingers hide,
		// and UpdateTutorialSpecial2 lifts every non-normal block until the next tap.
		blockManager.hintTime = 5;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "他の特殊ブロックでも試してみてね！" : "Lets play & see impact by using other special blocks.";
		fingers.SetActive(false);
		updateFunc = UpdateTutorialSpecial2;
	}
	//判定したら
	private void JudgeTimingTutorialSpecial2(){
		// Ends the stage 6 lesson: every block goes back to depth 0 and accepts taps, the message
		// closes and updateFunc becomes a no-op.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
		updateFunc = UpdateDummy;
	}
	//ハンマー
	private void TutorialHammer(){
		// Stage 8 lesson; it also needs at least one hammer in the save and is skipped with none.
		if(StageData.stageNumber != 8 || SaveData.instance.data.stageStars.Count >= 8 || SaveData.instance.data.hammerPoint <= 0){
			return;
		}
		updateFunc = UpdateTutorialHammer;
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "ほうきを使ってみよう！\n好きなマスを破壊できるよ！" : "Lets use the green foxtail!\nYou can destroy your favorite mass!";
		messageObject.transform.localPosition = Vector3.up*225;
		//ゲームストアのふちを非アクティブ化
		menuFillter.SetActive(false);
		// Start and goal are equal, so the finger stays still even though moveFlag is true.
		SetFinger(new Vector3(8,332,0),new Vector3(8,332,0),Vector3.zero,true);
		// Snapshot of the hammer count, used to detect a use in UpdateTutorialHammer.
		hammerPoint = SaveData.instance.data.hammerPoint;
	}
	private void UpdateTutorialHammer(){
		if(stageModeManager.resultFlag){
			return;
		}
		//スワップしてないときだけ
		if(swapSuccess){
			return;
		}
		// The message reopens only while nothing has been cleared and no combo is running.
		if(blockManager.releaseTotal == 0 && blockManager.comboCount==0){
			messageWindow.openFlag = true;
		}
		//選択したら
		if(!stageModeManager.useHammerFlagValue){
			//選択してない場合
			for(int i=0;i<blockManager.blockTotalX;i++){
				// Before the hammer is picked, the board sits at base depths with taps off, and
				// only the hammer sprite is lifted to 20 while the finger shows.
				for(int j=0;j<blockManager.blockTotalY;j++){
					blockManager.blocks[j,i].sprite.depth = 0;
					blockManager.blocks[j,i].plateSprite.depth = -1;
					blockManager.blocks[j,i].catchForgive = false;
				}
			}
			stageModeManager.hammerSprite.depth = 20;
			//指の手本を表示
			fingers.SetActive(true);

		}else{
			//選択した場合
			for(int i=0;i<blockManager.blockTotalX;i++){
				// After the hammer is picked, every block and plate is raised (21 over 20), the
				// hammer goes to 22 and the finger hides.
				for(int j=0;j<blockManager.blockTotalY;j++){
					blockManager.blocks[j,i].sprite.depth = 21;
					blockManager.blocks[j,i].plateSprite.depth = 20;
				}
			}
			stageModeManager.hammerSprite.depth = 22;
			//指の手本を非表示
			fingers.SetActive(false);
		}
		//ハンマーを使ったとき
		if(hammerPoint != SaveData.instance.data.hammerPoint){
			//サンプルが使い終わったら
			JudgeTimingTutorialHammer();
			// A change in the saved count means the hammer was used. Example: snapshot 3, save
			// drops to 2, the lesson ends, and the save is written back to 3.
			SaveData.instance.data.hammerPoint = hammerPoint;
		}
		// Resnapshots every frame, so only a change since the previous frame counts.
		hammerPoint = SaveData.instance.data.hammerPoint;
	}
	//判定したら
	private void JudgeTimingTutorialHammer(){
		// Ends the hammer lesson: no step, base depths with taps on, the message closed, the
		// hammer sprite at depth 2 and the hammer object hidden.
		updateFunc = UpdateDummy;
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				stageModeManager.hammerSprite.depth = 2;
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].plateSprite.depth = -1;
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
		stageModeManager.hammerObject.SetActive(false);
	}
	//縦に交換、3つ消し	
	private void InitTutorial010(){
		// Stage 10 lesson; it checks stage 10 with fewer than 10 star entries.
		if(StageData.stageNumber != 10 || SaveData.instance.data.stageStars.Count >= 10){
			return;
		}
		//ハンマーを表示しない
		stageModeManager.hammerObject.SetActive(false);
		InitUpdateTutorial010();
		updateFunc = UpdateTutorial010;
		// The finger slides down column 4 from y 38.5 to y -14.5.
		SetFinger(new Vector3(32,38.5f,0),new Vector3(32,-14.5f,0),Vector3.forward*60,true);
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorial010",string.Empty));
	}
	private void InitUpdateTutorial010(){
		if(stageModeManager.resultFlag){
			return;
		}
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "障害物を壊そう！" : "Break the obstacle panel.";
		flag = true;
	}
	private void UpdateTutorial010(){
		if(flag){
			//くもを光らせる
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					// Hinder (cloud) blocks are raised once. The swap pair below is reapplied every frame
					// until the judge callback ends the step.
					if(blockManager.blocks[i,j].type == (int)BlockManager.Type.Hinder){
						blockManager.blocks[i,j].sprite.depth = 20;
					}
				}
			}			
			flag = false;
		}
		//くもの下のブロックを光らせる
		blockManager.hintBlockA = blockManager.blocks[4,4];
		// The guided pair is rows 4 and 5 of column 4, with row 5 columns 3 and 5 lit beside the
		// landing cell.
		blockManager.hintBlockB = blockManager.blocks[5,4];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			blockManager.blocks[5,3].sprite.depth = 20;
			blockManager.blocks[5,5].sprite.depth = 20;
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//入れ替え成立
	private void JudgeTimingTutorial010(){
		// Judge callback ending the stage 10 lesson: no step, base depths, taps on everywhere, the
		// message closed and a hint delay of 5.
		updateFunc = UpdateDummy;
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
		blockManager.hintTime = 5f;
	}
	//タップを受け付けるかどうかのフラグ
	private void SetForgive(bool flag){
		// Writes the same tap flag to every block; SwapSuccessTutorial calls it with false to lock
		// the board after a guided swap.
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].catchForgive = flag;
			}
		}
	}
	//時間制限
	private void InitTutorial015(){
		// Stage 15 lesson; it checks stage 15 with fewer than 15 star entries.
		if(StageData.stageNumber != 15 || SaveData.instance.data.stageStars.Count >= 15){
			return;
		}
		InitUpdateTutorial015();
		updateFunc = UpdateTutorial015;
		messageObject.transform.localPosition = Vector3.up*281;
		// The message moves up 281 units and a still finger, rotated 300 degrees, points at (168,
		// 323).
		SetFinger(new Vector3(168,323,0),Vector3.zero,Vector3.forward*300,false);
	}
	private void InitUpdateTutorial015(){
		if(stageModeManager.resultFlag){
			return;
		}
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "時間内にミッションクリアしよう！" : "Let's clear the mission in time.";
	}
	private void UpdateTutorial015(){
		// The first tap closes the message, and this lesson changes nothing else.
		if(messageWindow.openFlag && Input.GetMouseButtonDown(0)){
			messageWindow.openFlag = false;
		}
	}
	//檻
	private void InitTutorial037(){
		// Cage lesson; it checks stage 34 with fewer than 34 star entries.
		if(StageData.stageNumber != 34 || SaveData.instance.data.stageStars.Count >= 34){
			return;
		}
		//ハンマーを表示しない
		stageModeManager.hammerObject.SetActive(false);
		InitUpdateTutorial037();
		updateFunc = UpdateTutorial037;
		SetFinger(new Vector3(-170,194.5f,0),new Vector3(-170,142.5f,0),Vector3.forward*60,true);
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject,"JudgeTimingTutorial037",string.Empty));
	}
	private void InitUpdateTutorial037(){
		if(stageModeManager.resultFlag){
			return;
		}
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "檻を壊そう！" : "Break the cage panel.";
		flag = true;
	}
	private void UpdateTutorial037(){
		if(flag){
			for(int i=0;i<blockManager.blockTotalY;i++){
				for(int j=0;j<blockManager.blockTotalX;j++){
					//光らせる
					if(blockManager.blocks[i,j].type == (int)BlockManager.Type.Cage){
						// On the first call, cage blocks are raised once with their hide sprite
						// above them.
						blockManager.blocks[i,j].sprite.depth = 20;
						blockManager.blocks[i,j].hideSprite.depth = 21;
					}
				}
			}
			flag = false;
		}
		//入れ替え候補のブロックを光らせる
		blockManager.hintBlockA = blockManager.blocks[1,0];
		// The guided pair is rows 1 and 2 of column 0, matching the finger slide from y 194.5 to y
		// 142.5 at x -170.
		blockManager.hintBlockB = blockManager.blocks[2,0];
		if(blockManager.hintBlockA != null){
			blockManager.hintTime = 0.1f;
			//入れ替え候補のブロックと、周りのブロックを見えるように、タップを受け付けるようにする
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			for(int i=0;i<blockManager.blockTotalX;i++){
				for(int j=0;j<blockManager.blockTotalY;j++){
					//入れ換える場所を指定
					if((blockManager.blocks[j,i] != blockManager.hintBlockA)&&(blockManager.blocks[j,i] != blockManager.hintBlockB)){
						blockManager.blocks[j,i].catchForgive = false;
					}else{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	//移動成立
	private void JudgeTimingTutorial037(){
		// Judge callback ending the cage lesson: no step, base depths, taps on everywhere, the
		// message closed and a hint delay of 5.
		updateFunc = UpdateDummy;
		for(int i=0;i<blockManager.blockTotalY;i++){
			for(int j=0;j<blockManager.blockTotalX;j++){
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		messageWindow.openFlag = false;
		blockManager.hintTime = 5f;
	}
}
