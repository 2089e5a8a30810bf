using UnityEngine;

/// <summary>
/// One speech entry: face sprite, text and the OK button that advances the dialogue.
/// </summary>
public class TalkEventIndex : MonoBehaviour
{
	public UISprite faceSprite;
	public UILabel  talkLabel;
	public TouchMessage okButton;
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
}
