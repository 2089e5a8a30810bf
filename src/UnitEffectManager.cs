/*
 * Plays an SsSprite effect once, then hides it and runs a callback. SetEfect must come first: it
 * stores the callback and copies the animation from a prefab loaded from Resources. Play rewinds
 * to frame 0 and registers EndEffect as the finish handler, which deactivates the effect and calls
 * endAction if set.
 */
using UnityEngine;

public class UnitEffectManager : MonoBehaviour
{

//	-------------------------------------------------------------------------------------

	public SsSprite ssSpriteEffect;
	public System.Action endAction;

	//	-------------------------------------------------------------------------------------
	public void Play()
	{
		ssSpriteEffect.gameObject.SetActive(true);
		ssSpriteEffect.AnimFrame = 0;
		ssSpriteEffect.StartFrame = 0;
		ssSpriteEffect.PlayCount = 1;
		ssSpriteEffect.AnimationFinished = EndEffect;
		ssSpriteEffect.Play();
	}
	private void EndEffect(SsSprite sprite)
	{
		ssSpriteEffect.gameObject.SetActive(false);
		if (endAction != null)
		{
			endAction();
		}
	}

	//	-------------------------------------------------------------------------------------
	public void SetEfect(string effectName,System.Action action)
	{
		endAction = action;
		ssSpriteEffect.Animation = (Resources.Load(effectName) as GameObject).GetComponent<SsSprite>().Animation;
	}

	//	-------------------------------------------------------------------------------------
}
