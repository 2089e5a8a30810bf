/*
 * Plays a scripted dialogue tied to a stage. Open picks the matching entry in eventDatas and shows
 * its first line, each Next adds the following line as a new cloned row, and the Next after the
 * final line removes all rows. Whether a dialogue ran or not, play ends the same way: the block
 * manager is switched back on, and every queued action in finishCallMethods runs once before the
 * queue is emptied. Rows slide in from the right, and FixedUpdate scrolls the list up once it
 * holds five or more rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TalkEvent : MonoBehaviour
{
	public StageModeManager stageModeManager;
	public TalkEventIndex indexOriginal;
	
	EventData eventData;
	
	private const float indexSpanY = 120f;
	private List<TalkEventIndex> indexList = new List<TalkEventIndex>();
	/// <summary>
	/// Index of the row currently shown, or -1 when no dialogue is open. Next and CreateIndex rely
	/// on this value.
	/// </summary>
	private int currentIndex = -1;

	/// <summary>
	/// Actions run once when a dialogue ends, or when Open finds nothing to show. The list is
	/// cleared afterward.
	/// </summary>
	public List<Action> finishCallMethods = new List<Action>();
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
	}
	
	/// <summary>
	/// Dialogue entries keyed by stage number. In each entry, faces, talks and talks_en are read at
	/// the same index, so they must be equally long.
	/// </summary>
	public static List<EventData> eventDatas = new List<EventData>()
	{		
		new EventData( 1 , false , new int[] { 1,0,1,0,1,1,1,1,0 } , new string[] { "ブレット、起きろ！朝だぞ。今日から森で魔法使いの修行が始まるぞ！" , "まだ眠いもう少し…ムニャムニャ" , "もう出発する時間を過ぎてるんだぞぉ！起きろー！" , "はっ、はい～！" , "こらー！これから魔法使いになろうとしてるんだからしっかりしてくれよなっ。早速だが、パズルの説明をするぞ。" , "通常のパズルと共に、魔法スキルがある。" , "魔法スキルはステージを進んでいくと使えるようになるから、パズルを進めて覚えていこう！" , "まず最初のステージは移動回数8でスコアの点数を360取ろう！さぁ出発だ！" , "おう！魔法使いになるための旅へ出発だ！" } , new string[]{ "Brett, Wake up! Its Morning. Magic practicing in the forest starting soon!" , "Still sleepy ... wait a little.." , "Oops! but the time is passing soon!" , "Really?...Ok..Ok.."  , "Wanna be a king magician! The puzzle will be explained soon." , "Different magic skill is attached with the usual puzzle" , "The magic skill can be used as you advance through the game stages, So remember and move on to stages" , "There are 8 movements possible and 360 points to take in 1st stage! Start now." , "Start your journey to become a king of magician!" })
		,
		new EventData( 5 , false , new int[] { 1,0,1,1,1 } , new string[] { "１個目の魔法スキルをゲットしたね。これは一番少ないジュエルを消してくれる魔法だ。" , "やった、最初の魔法だ！" , "パズル中に光ったら使えるようになるからタップして技を使ってみよう。" , "ただし、1ステージにつき一回しか使えないから注意が必要だ。" , "それを踏まえてうまく使ってみよう。魔法スキルはステージとともに徐々に追加されていくから注目だ！" }, new string[] { "So you discovered the first magic! By using it, all jewels of same color having minimum number of jewels on board will be vanished." , "Yes did it! the first magic." , "To use this magic, tap on the button at bottom only when the button is shinning." , "Be careful about timing of tap since it can only be used once per stage."  , "Since magic skill is gradually added with the stage, give attention." })		
		,
		new EventData( 11 , false , new int[] { 0,1,1 } , new string[] { "リル！２つ目の魔法が手に入ったよ。" , "やったなブレット！今度の魔法は、俺をパズル中に呼び寄せることができる。" , "役に立てそうで嬉しいぞ。画面内のパズルを、ランダムに十字に全消しする魔法だからボタンが光ったら使ってみてくれ！" }, new string[] { "Here you gets the second magic..." , "Well done Brett! This magic can call me into a puzzle." , "When the button shines, touch it, a random point will be set and all horizontal and vertical jewels of that point would be destroyed!" })
		,
		new EventData( 25 , false , new int[] { 0,1,1,0,0 } , new string[] { "３つ目の魔法をゲットしたけど…これってどうやって使うんだい？ボタンみたいなのが真ん中にあるけど。" , "これは、画面の下に出ているブロックを消したい色に合わせてタイミングよくタップする。" , "するとその色のパズルを全部消してしまう魔法だ。" , "タイミングよく押すんだね、やってみるよ！" , "これがあればパズルをとても有利に進められるようになるよ！" }, new string[] { "The third magic is uncovered! It is in the middle of your journey." , "The button at bottom of screen is changing the color. Tap on button to destroy all jewels of your desired color" , "It's the magic of destroying all the jewels of the color you like"  , "So tap on button timely!" , "If you can properly use it, you would proceed advantageously to solve the puzzle." })
		,
		new EventData( 35 , false , new int[] { 1,0,1,0 } , new string[] { "今度ゲットしたスキルは、タップした横一列を全消しだ。", "魔法スキルのボタンを押して、横一列を消したいところをタップするんだね。場所はどこをタップしても大丈夫なの？" , "ああ、タップしたパズルの横一列が全消しになる。雷の魔法ボタンが光ったらボタンをタップして、そして消したいところをタップしてみよう。" , "オーケー！" } , new string[] { " The next skill is turned on. You can vanish all jewels at a horizontal row that you tap" , " Did you push the button of magic skill and tap of the place which you wants to erase all of a horizontal line? " , " Yes! The row at which you tap will be vanished. Let's push magic button while shining and tap at the place you want to erase." , "Its Okay!" } )
		,
		new EventData( 41 , false , new int[] { 1,1,0,1 } , new string[] { "５番目の魔法スキルは、移動回数を２回分追加できる魔法だ。" , "移動回数が足らなくてクリアできない事態を防ぐためにこのスキルを使ってみよう。きっと挽回できるチャンスになるぞ！" , "そうか！これでいざ移動回数が少ない時でも大丈夫そうだね！" , "さぁやってみよう！" } , new string[] { "The fifth Magic skill! Its the magic to increase 2 times the number of possible movements." , " Let's use this skill in order to prevent a situation in which it is not possible to clear the stage with the number of movements you have." , " So... use it in emergency to increase possible movements a little bit." , "Let's implement it now!" } )
	};

	public class EventData
	{
		public int stageNumber = -1;
		public bool clearEventFlag;
		public int[] faces;
		public string[] talks;
		public string[] talks_en;

		public EventData( int stageNumber , bool clearEventFlag , int[] faces , string[] talks , string[] talks_en )
		{
			this.stageNumber = stageNumber;
			this.clearEventFlag = clearEventFlag;
			this.faces = faces;
			this.talks = talks;
			this.talks_en = talks_en;
		}
	}

	public enum DataKey
	{
		StageNumber,
		Talks,
		Faces,
	}

	/// <summary>
	/// Sprite names looked up by the values in an entry's faces array.
	/// </summary>
	public static string[] faceSpriteNames = new string[] { "serif_box_1" , "serif_box_2" , "chara_normal2_1" , "chara_1" , "chara_2" , "chara_3" , "chara_4" , "chara_5" };
	
	/// <summary>
	/// Opens this instance.
	/// </summary>
	public void Open( bool clearEventFlag )
	{
		indexOriginal.gameObject.SetActive( false );
		// Block input stays off while a dialogue may run. Both exit paths switch it back on.
		stageModeManager.blockManager.enabled = false;
		bool found = false;
		if( WorldManager.worldMode == WorldManager.Mode.Normal )
		{
			for( int i = 0; i < eventDatas.Count; i++ )
			{
				// The first matching entry wins. It must match the current stage and
				// clearEventFlag, and its stage number must exceed the count of saved stage stars,
				// so the dialogue is skipped once save data holds that many entries.
				if( eventDatas[ i ].stageNumber == WorldManager.GetStageNumber() && eventDatas[ i ].clearEventFlag == clearEventFlag && eventDatas[ i ].stageNumber > SaveData.instance.data.stageStars.Count )
				{
					eventData = eventDatas[ i ];
					found = true;
					break;
				}
			}
		}
		if( found )
		{
			gameObject.SetActive( true );
			CreateIndex( 0 );
			return;
		}
		// With no dialogue to show, this finishes immediately, running the queued actions and
		// re-enabling blocks just as Next does at the end.
		gameObject.SetActive( false );
		for( int i = 0 ; i < finishCallMethods.Count ; i ++ )
		{
			finishCallMethods[ i ]();
		}
		finishCallMethods.Clear();
		stageModeManager.blockManager.enabled = true;
	}

	public void Next()
	{

		//すべて読み終わったら、子のインデックスを削除する
		if( eventData.talks.Length <= currentIndex + 1 )
		{
			// Reached when no line remains. With five talks, Open shows row 0, four calls to Next
			// show rows 1 to 4, and the fifth call finds 5 <= 4 + 1 and closes.
			for( int i = 0; i < indexList.Count; i++ )
			{
				Destroy( indexList[ i ].gameObject );
			}
			indexList.Clear();
			// Resetting to -1 lets the next CreateIndex(0) skip hiding a previous OK button.
			currentIndex = -1;
			gameObject.SetActive( false );
			for( int i = 0 ; i < finishCallMethods.Count ; i ++ )
			{
				finishCallMethods[ i ]();
			}
			finishCallMethods.Clear();
			stageModeManager.blockManager.enabled = true;
			return;
		}

		CreateIndex( currentIndex + 1 );
	}

	private void CreateIndex( int indexNumber )
	{
		// Hides the previous row's OK button, so only the newest row shows one.
		if( currentIndex >= 0 )
		{
			indexList[ currentIndex ].okButton.gameObject.SetActive( false );
		}
		currentIndex = indexNumber;
		TalkEventIndex index = Instantiate( indexOriginal ) as TalkEventIndex;
		index.transform.parent = indexOriginal.transform.parent;
		index.transform.localScale = indexOriginal.transform.localScale;
		// Rows stack downward 120 units apart, and a row whose face value is 0 shifts 80 units
		// right. Row 3 with face 1 sits at the template position plus (0, -360).
		index.transform.localPosition = indexOriginal.transform.localPosition + new Vector3( eventData.faces[ currentIndex ] == 0 ? 80f: 0f , currentIndex * -indexSpanY , 0f );
		index.faceSprite.spriteName = faceSpriteNames[ eventData.faces[ currentIndex ] ];
		// Shows the Japanese text when the language check reports Japanese, and the English text
		// otherwise.
		index.talkLabel.text = MainManager.instance.GetLanguageIsJapanese( false )? eventData.talks[ currentIndex ] : eventData.talks_en[ currentIndex ];
		index.gameObject.SetActive( true );

		indexList.Add( index );
		// MoveFrom animates the row from 480 units to the right back to its new position, so each
		// row slides in.
		iTween.MoveFrom( index.gameObject , new Hashtable() { { "islocal" , true } , { "position" , index.transform.localPosition + Vector3.right * 480 } } );
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		
	}

	void FixedUpdate()
	{
		// At five or more rows, the list eases upward by 30% of the remaining distance each
		// physics step. With six rows, the target y is 2 * 120 = 240.
		if( indexList.Count >= 5 )
		{
			Vector3 pos = Vector3.up * ( indexList.Count - 4 ) * indexSpanY;
			transform.localPosition += ( pos - transform.localPosition ) * 0.3f;
		}
		else
		{
			// With four rows or fewer, the list snaps back to the origin.
			transform.localPosition = Vector3.zero;
		}
	}
}
