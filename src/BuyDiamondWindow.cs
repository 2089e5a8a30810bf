/*
 * Runs the confirm dialog that spends the in-game currency. A caller such as BuyDiamondButton
 * fills in the public fields and callback lists, then calls Open or BuyStart. If diamondPoint
 * covers itemPrise, the price is deducted and the success callbacks run, then the close callbacks,
 * and the window closes. Otherwise the player is sent toward getting more currency.
 * SendUserItemsData posts a usage record to the history service.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

public class BuyDiamondWindow : MonoBehaviour {

	/// <summary>
	/// These explicit numbers are sent to the server as item_category, so changing one changes what
	/// gets recorded.
	/// </summary>
	public enum Category{
		AdFree = 0,
		Coin = 1,
		Cash = 2,
		ContinueTicket = 3,
		GachaTicket = 4,
		LifeUp = 5,
		Hammer = 11,
		Rainbow = 12,
		LifeLimitPlus = 13,
		Slow = 14,
		Bomb = 15,
		Cross = 16,
		StagePlayUnlock = 17,
		CatCapacity = 18,
		Diamond = 21,
		StageUnlock = 31,
		DifficultStageUnlock = 32,
	}

	/// <summary>
	/// Sent as item_id; only Buy is used here.
	/// </summary>
	public enum ItemId{
		Buy,
		Use,
		Get,
	}

	#region 金表記
	public  const string cashNameJp = "たまご";
	public  const string cashNameEn = "Egg";
	#endregion

	public UILabel title;
	public UILabel text;
	public UILabel text2;
	[HideInInspector]
	private const string text2Jp = "たまごと交換しますか？";
	[HideInInspector]
	private const string text2En = "Do you want to use this?";
	[HideInInspector]
	public string titleJp;
	[HideInInspector]
	public string titleEn;
	public UISprite itemSprite;
	[HideInInspector]
	public string textJp;
	[HideInInspector]
	public string textEn;

	public UILabel diamondText;
	[HideInInspector]
	public int itemPrise;
	/// <summary>
	/// Set by BuyDiamondButton to the ItemType index; -1 until a button has set it.
	/// </summary>
	public int itemNo = -1;

	public GameObject plusButton;
    public List<CallMethod> buySccessMethodList;
	public List<CallMethod> buyCloseMethodList;

    public MessageWindow window;

	[HideInInspector]
	public bool directFlag = false;
	[HideInInspector]
	public bool faceBookFlag = false;

	public GameObject faceBookButton;
	public GameObject yesButton;
	/// <summary>
	/// Taken from the yes button the first time it is still Vector3.zero, so that Open can restore
	/// or recentre the button later.
	/// </summary>
	private Vector3 yesButtonPosDefault;
	private Vector3 pos;
	public UILabel facebookButtonLabel;

	// Use this for initialization
	void Start () {
		InitBuy();
	}

	// Update is called once per frame
	void Update () {
		UpdateFacebookButtonLabel();
	}
	

	/// <summary>
	/// BuyStart checks directFlag again itself, so both branches end up on the same path.
	/// </summary>
	void OnClick(){
		if ( directFlag ) {
			BuyStartDirectDiamond();
		} else {
			BuyStart();
		}
	}
	private void InitBuy(){
		if ( MainManager.instance.GetLanguageIsJapanese(false) ) {
			title.text = titleJp;
			text.text = textJp;
			text2.text = text2Jp;
		} else {
			title.text = titleEn;
			text.text = textEn;
			text2.text = text2En;
		}

		diamondText.text = "x" + itemPrise;
		SetyesButtonPosDefault();
	}

	private void SetyesButtonPosDefault(){
		// The zero check makes this a one-time capture. Later calls keep the first position even
		// after Open has moved the button.
		if( yesButton != null && yesButtonPosDefault == Vector3.zero ){
			yesButtonPosDefault = yesButton.transform.localPosition;
		}
	}

	public void Open(){
        window.openFlag = true;

		if ( MainManager.instance.GetLanguageIsJapanese(false) ) {
			title.text = titleJp;
			text.text = textJp;
			text2.text = text2Jp;
		} else {
			title.text = titleEn;
			text.text = textEn;
			text2.text = text2En;
		}

		diamondText.text = "x" + itemPrise;

		// Without the Facebook button, the yes button is moved to x = 0 so it sits alone in the
		// centre. With it, the captured position is restored.
		if( faceBookButton != null && yesButton != null ){
			if( faceBookFlag ){
				faceBookButton.SetActive(true);
				SetyesButtonPosDefault();
				yesButton.transform.localPosition = yesButtonPosDefault;
			} else {
				faceBookButton.SetActive(false);
				SetyesButtonPosDefault();
				pos = yesButtonPosDefault;
				pos.x = 0;
				yesButton.transform.localPosition = pos;
			}
		}
	}

	void UpdateFacebookButtonLabel(){
		if( facebookButtonLabel != null ){
			facebookButtonLabel.text = MainManager.instance.GetFacebookButtonLabel();
		}
	}

	public void Close(){
        window.openFlag = false;
	}

	/// <summary>
	/// A price equal to the balance is accepted. For example, 10 diamonds and price 10 leave 0.
	/// Deduction happens before the callbacks so they can read the new balance.
	/// </summary>
	public void BuyStart(){

		if ( directFlag ) {
			BuyStartDirectDiamond();
			return;
		}

		Debug.Log ("OnClickBuy");
		if ( Application.isEditor ) {
		}

		if( SaveData.instance.data.diamondPoint >= itemPrise ){
			SaveData.instance.data.diamondPoint -= itemPrise;
			for(int i=0; i<buySccessMethodList.Count; i++)
			{
				buySccessMethodList[i].Send();
			}
			for(int i=0; i<buyCloseMethodList.Count; i++)
			{
				buyCloseMethodList[i].Send();
			}
			window.openFlag = false;
			MainManager.instance.PlaySound(MainManager.SoundType.BuyItem);
		}else{
			// Not enough currency: replays each message the plus button's TouchMessage would send,
			// skipping missing targets, as if the player had tapped it.
			TouchMessage touchmessage = plusButton.GetComponent<TouchMessage>();
			for(int j=0; j<touchmessage.sendObjects.Count; j++)
			{
				if(touchmessage.sendObjects[j].sendObject == null)
					continue;
		
				touchmessage.sendObjects[j].sendObject.SendMessage(touchmessage.sendObjects[j].methodName, touchmessage.sendObjects[j].stringParam, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	/// <summary>
	/// Same as BuyStart but with no sound. When the balance is short, it buys through the BuyButton
	/// on this object instead.
	/// </summary>
	public void BuyStartDirectDiamond(){
		Debug.Log ("OnClickBuy");
		if ( Application.isEditor ) {
		}
		if( SaveData.instance.data.diamondPoint >= itemPrise ){
			SaveData.instance.data.diamondPoint -= itemPrise;
			for(int i=0; i<buySccessMethodList.Count; i++)
			{
				buySccessMethodList[i].Send();
			}
			for(int i=0; i<buyCloseMethodList.Count; i++)
			{
				buyCloseMethodList[i].Send();
			}
			window.openFlag = false;
		}else{
			this.gameObject.GetComponent<BuyButton>().DirectBuyItem();
		}
	}
	/// <summary>
	/// Starts a post without waiting for or handling the result. The arguments go to the server
	/// under its field names: stageNumber goes to coin_type, the diamond values go to coin_usage,
	/// coin_before and coin_after, and the item counts go to user_state01 to user_state03.
	/// </summary>
	public static void SendUserItemsData(int itemCategory, int itemId, int stageNumber, int itemNum, int itemBefore, int itemAfter, int diamondValue, int diamondBefore, int diamondAfter){
		var jsonOperation = JsonManager.Create(
			"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserItems",
			"device_id", Global.deviceId,
			"item_category", itemCategory.ToString(), 
			"item_id", itemId.ToString(), 
			"coin_type", stageNumber.ToString(),
			"coin_usage", diamondValue.ToString(), 
			"coin_before", diamondBefore.ToString(), 
			"coin_after", diamondAfter.ToString(), 
			"user_state01", itemNum.ToString(), 
			"user_state02", itemBefore.ToString(), 
			"user_state03", itemAfter.ToString(),
			"app_ver", Post.AppVer // アプリバージョン
			);
		
		jsonOperation.Start();
	}
}
