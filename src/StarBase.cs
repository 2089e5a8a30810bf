/*
 * Animates one star icon with iTween. SetParticle bounces the star sprite up to full size.
 * SetNewStartParticle flies the object toward moveTarget, and FinishNewStarTween then spins it,
 * shrinks it away and switches its particles. StarManager sets last and newStar before calling
 * these methods. If last is set and onCompleteTarget and onComplete are both given, iTween calls
 * that named method on onCompleteTarget when the final tween ends.
 */
using UnityEngine;

public class StarBase : MonoBehaviour
{

	/// <summary>
	/// Local x and y scale that SetParticle grows the star sprite to.
	/// </summary>
	private const float defaultScale = 80f;	
	public UISprite star;
	public StarManager starManager;
	public GameObject scaleObject;
	public GameObject rotateObject;
	public GameObject moveTarget;
	public GameObject onCompleteTarget;
	public string onComplete;
	public ParticleSystem bonusParticle;
	public ParticleSystem heartParticle;
	
	[HideInInspector]
	public bool last = false;
	[HideInInspector]
	public bool newStar = false;
	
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
	}
	
	/// <summary>
	/// Sets the particle.
	/// </summary>
	public void SetParticle() {
		// Only the last star carries the completion callback, so the follow-up runs once after the
		// final star lands rather than once per star.
		if ( last == true && onCompleteTarget != null && onComplete != null && onComplete != string.Empty ) {
			iTween.ScaleTo( star.gameObject , iTween.Hash( "x" , defaultScale , "y" , defaultScale , "islocal" , true , "time" , 1.2f , "easetype" , iTween.EaseType.easeOutBounce , "oncompletetarget" , onCompleteTarget , "oncomplete" , onComplete ) );
		}
		else {
			iTween.ScaleTo( star.gameObject , iTween.Hash( "x" , defaultScale , "y" , defaultScale , "islocal" , true , "time" , 1.2f , "easetype" , iTween.EaseType.easeOutBounce ) );			
		}
	}
	
	/// <summary>
	/// Sets the new start particle.
	/// </summary>
	public void SetNewStartParticle() {
		if ( moveTarget != null ) {
			// The destination is moveTarget's local position minus StarManager's local position.
			// When the 0.75 second move ends, iTween calls FinishNewStarTween on this same object.
			iTween.MoveTo( gameObject , iTween.Hash( "x" , moveTarget.transform.localPosition.x - starManager.transform.localPosition.x , "y" , moveTarget.transform.localPosition.y - starManager.transform.localPosition.y , "time" , 0.75f , "islocal" , true , "easetype" , iTween.EaseType.easeInOutCubic , "oncompletetarget" , gameObject , "oncomplete" , "FinishNewStarTween" ) );
		}
	}
	
	/// <summary>
	/// Finishs the new star tween.
	/// </summary>
	public void FinishNewStarTween() {
		// パーティクル:オフ
		bonusParticle.gameObject.SetActive( false );
		// The heart particles and the callback belong only to the last star. Every star still
		// spins twice and shrinks to zero over 1.5 seconds.
		if ( last == true && onCompleteTarget != null && onComplete != null && onComplete != string.Empty ) {
			// 回転:オン
			iTween.RotateTo( rotateObject , iTween.Hash( "z" , 720 , "time" , 0.3f , "oncompletetarget" , onCompleteTarget , "oncomplete" , onComplete ) );
			// ハートパーティクル:オン
			heartParticle.gameObject.SetActive( true );
			// ハートパーティクル:再生
			heartParticle.Play();
		}
		else {
			// 回転:オン
			iTween.RotateTo( rotateObject , iTween.Hash( "z" , 720 , "time" , 0.3f ) );
		}
		// 縮小:オン
		iTween.ScaleTo( scaleObject , iTween.Hash( "x" , 0 , "y" , 0 , "z" , 0 , "time" , 1.5f ) );
	}

}
