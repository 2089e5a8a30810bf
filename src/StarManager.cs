/*
 * Runs the star rating display, and InitStar must be called before anything else. It clones three
 * stars, three new-star overlays and three frames from hidden templates, then starts their tweens
 * through SetStarParticle. After that, Update reveals the earned stars one at a time at a fixed
 * interval and shows the frame after the same delay. Stars earned above the previous total are
 * marked new and tinted cyan, and StartNewStarTween later activates just those.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarManager : MonoBehaviour
{
	public StarBase starBase;
	public StarBase newStarBase;
	public GameObject starFrame;
	public UISprite starFrameBase;
	
	[HideInInspector]
	public int starTotal;
	[HideInInspector]
	public int prevStarTotal;
	public bool newStarFlag = false;
	
	private Vector3 pos;
	/// <summary>
	/// Seconds between star reveals, also used as the frame's delay. InitStar sets it to one.
	/// </summary>
	private float starDiray = 0f;
	private float starTimer = 0f;
	private float wakuTimer = 0f;
	/// <summary>
	/// Number of stars revealed so far. It indexes starList and stops rising at starTotal.
	/// </summary>
	private int starCount = 0;
	private List<StarBase> starList = new List<StarBase>();
	private List<UISprite> starFrameList = new List<UISprite>();
	private List<StarBase> newStarList = new List<StarBase>();

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		UpdateStar();
	}
	
	/// <summary>
	/// Inits the star.
	/// </summary>
	public void InitStar( int starTotal , int prevStarTotal ) {
		this.starTotal = starTotal;
		this.prevStarTotal = prevStarTotal;
		starTimer = 0f;	
		starCount = 0;	
		starDiray = 1f;
		// The templates are hidden so only the clones appear. Clones of a hidden template start
		// hidden and are revealed later by UpdateStar or StartNewStarTween.
		starBase.gameObject.SetActive( false );
		starFrame.SetActive( false );
		for ( int i = 0; i < 3; i++ ) {
			starList.Add( Instantiate( starBase ) as StarBase );
			pos = starBase.transform.localPosition;
			// Spreads the three slots around zero. With the template at x = 100, i = 0 gives 100,
			// i = 1 gives 0 and i = 2 gives -100.
			pos.x = pos.x * ( 1 - i );
			starList[i].transform.parent = starBase.transform.parent;
			starList[i].transform.localScale = starBase.transform.localScale;
			starList[i].transform.localRotation = starBase.transform.localRotation;
			starList[i].transform.localPosition = pos;
			starList[i].name = "Star_" + ( i + 1 );
			
			newStarList.Add( Instantiate( newStarBase ) as StarBase );
			newStarList[i].transform.parent = newStarBase.transform.parent;
			newStarList[i].transform.localScale = newStarBase.transform.localScale;
			newStarList[i].transform.localRotation = newStarBase.transform.localRotation;
			newStarList[i].transform.localPosition = pos;
			newStarList[i].name = "NewStar_" + ( i + 1 );
			
			starFrameList.Add( Instantiate( starFrameBase ) as UISprite );
			starFrameList[i].transform.parent = starFrameBase.transform.parent;
			starFrameList[i].transform.localScale = starFrameBase.transform.localScale;
			starFrameList[i].transform.localRotation = starFrameBase.transform.localRotation;
			starFrameList[i].transform.localPosition = pos;
			starFrameList[i].name = "StarFrame_" + ( i + 1 );
			

		}
		SetStarParticle();
	}
	
	/// <summary>
	/// Sets the star particle.
	/// </summary>
	void SetStarParticle() {
		// 星:パーティクル設定
		for ( int i = 0 , max = starList.Count; i < max; i++ ) {
			// Marks the last earned star. When starTotal is 0, no star is marked.
			if ( i == starTotal - 1 ) {
				starList[i].last = true;
			}
			starList[i].SetParticle();
		}
		// 新しい星:パーティクル設定
		for ( int i = 0 , max = newStarList.Count; i < max; i++ ) {
			if ( i == starTotal - 1 ) {
				newStarList[i].last = true;
			}
			// A star is new when it is earned now but wasn't before. With starTotal 3 and
			// prevStarTotal 1, indexes 1 and 2 qualify.
			if ( i < starTotal && i + 1 > prevStarTotal ) {
				newStarList[i].newStar = true;
				newStarList[i].star.color = Color.cyan;
				newStarFlag = true;
			}
			newStarList[i].SetNewStartParticle();
		}
		SetStarWakuTween();
	}
	
	/// <summary>
	/// Starts the new star tween.
	/// </summary>
	public void StartNewStarTween() {
		for ( int i = 0 , max = newStarList.Count; i < max; i++ ) {
			if ( newStarList[i].newStar == true ) {
				newStarList[i].gameObject.SetActive( true );
			}
		}
		// サウンド再生
		MainManager.instance.PlaySound( MainManager.SoundType.GetExp );
	}
	
	/// <summary>
	/// Sets the star waku tween.
	/// </summary>
	void SetStarWakuTween() {
		// 星枠:表示
		iTween.ScaleTo( starFrame , iTween.Hash( "x" , 1 , "y" , 1 , "islocal" , true , "time" , 0.5f , "easetype" , iTween.EaseType.easeOutBounce ) );
	}
	
	/// <summary>
	/// Updates the star.
	/// </summary>
	void UpdateStar() {
		// ☆更新
		if ( starCount < starTotal ) {
			starTimer += Time.deltaTime;
			// Each reveal restarts the timer, so stars appear one per starDiray seconds until
			// starCount reaches starTotal.
			if ( starTimer > starDiray ) {
				// 星:表示
				starList[starCount].gameObject.SetActive( true );
				MainManager.instance.PlaySound( MainManager.SoundType.Star );
				starCount++;
				starTimer = 0f;
			}
		}
		// 星枠更新
		if ( starFrame.activeSelf == false ) {
			// wakuTimer is never reset, so the frame appears once, after more than starDiray
			// seconds.
			wakuTimer += Time.deltaTime;
			if ( wakuTimer > starDiray ) {
				// 星枠:表示
				starFrame.SetActive( true );
			}
		}
	}

}
