using UnityEngine;

/// <summary>
/// The life spent to start a stage: the heart shrinks away, then the method is sent to the target.
/// Nothing happens while the play lock is shown.
/// </summary>
public class Heart : MonoBehaviour
{
	public void PlayAnimation(GameObject target, string method, GameObject playLock)
	{
		if(playLock != null && playLock.activeSelf)
		{
			return;
		}
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", target, "oncomplete", method));
	}
}
