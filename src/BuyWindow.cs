/*
 * Sells an item for real money through Android billing. BuyStart shows the activity indicator and
 * initializes billing. On success it requests the product named by itemId, and then BuySuccess2
 * records the product and order ids and runs the success, close and special callback lists. Any
 * failure stops the indicator and runs only the close callbacks. SendPurchaseData reports a
 * purchase using the ids kept from the last success.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;
using ObveZa.Android.Billing;

public class BuyWindow : MonoBehaviour {
	private const string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	private const string text2Jp = "購入しますか？";
	private const string text2En = "Do you want to buy this?";
	public string itemId;
	public UILabel title;
	public string titleJp;
	public string titleEn;
	public UISprite itemSprite;
	public UILabel text;
	public string textJp;
	public string textEn;
	public UILabel text2;
	public List<CallMethod> buySccessMethodList;
	public List<CallMethod> buyCloseMethodList;
	public List<CallMethod> buySpecialMethodList;
    public MessageWindow window;
	public JsonOperation purchaseOperation;
	private string orderId;
	private string productId;
	
	// Use this for initialization
	void Start () {
		InitBuy();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		BuyStart();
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
	}
	/// <summary>
	/// Makes sure the window object is active, then starts the purchase at once without waiting for
	/// a click.
	/// </summary>
	public void DirectOpen(){
        window.openFlag = true;
		if( ! window.gameObject.activeSelf ){
			window.gameObject.SetActive(true);
		}

		if ( MainManager.instance.GetLanguageIsJapanese(false) ) {
			title.text = titleJp;
			text.text = textJp;
			text2.text = text2Jp;
		} else {
			title.text = titleEn;
			text.text = textEn;
			text2.text = text2En;
		}
		BuyStart();
	}
	public void Close(){
        window.openFlag = false;
	}
	public void BuyStart(){
		Debug.Log ("OnClickBuy");
		// In the editor, billing is never started and no callbacks fire.
		if ( Application.isEditor ) {
			return;
		}

		Handheld.StartActivityIndicator();
		BillingManager.Initialize(publicKey, BuySuccess1, BuyFailure);
	}
	/// <summary>
	/// Chained step: billing must be initialized before PurchaseProduct is called.
	/// </summary>
	private void BuySuccess1()
	{
		Debug.Log ("BuySuccess1");
		Debug.Log ( "BuySuccess1 itemId = " + itemId );
		BillingManager.PurchaseProduct(itemId, BuySuccess2, BuyFailure);
	}
	private void BuySuccess2(GooglePurchase purchase)
	{
		Debug.Log ("BuySuccess2");
		// Kept for SendPurchaseData; they stay null until a purchase has succeeded.
		productId = purchase.productId;
		orderId = purchase.orderId;
		Handheld.StopActivityIndicator();
		for (int i=0; i<buySccessMethodList.Count; i++)
		{
			buySccessMethodList[i].Send();
		}
		for (int i=0; i<buyCloseMethodList.Count; i++)
		{
			buyCloseMethodList[i].Send();
		}
		for (int i=0; i<buySpecialMethodList.Count; i++)
		{
			buySpecialMethodList[i].Send();
		}
		window.openFlag = false;
	}
	private void BuyFailure(){
		Debug.Log ("BuyFailure");
		Handheld.StopActivityIndicator();
		window.openFlag = false;

		for (int i=0; i<buyCloseMethodList.Count; i++)
		{
			buyCloseMethodList[i].Send();
		}
	}

	/// <summary>
	/// complete_status is always "1". Call it after BuySuccess2, for example from a success
	/// callback, so productId and orderId are filled in.
	/// </summary>
	public void SendPurchaseData(int itemCategory, int itemRank, int itemBefore, int itemAfter, int cashValue){
		this.purchaseOperation = JsonManager.Create(
			"http://203.0.113.10:8080/magicclashweb/rest/history/insertUserPurchase",
			this.SendPurchaseDataSuccess,
			this.SendPurchaseDataFailure,
			null,
			"device_id", Global.deviceId, 
			"item_category", itemCategory.ToString(), 
			"item_rank", itemRank.ToString(), 
			"item_before", itemBefore.ToString(), 
			"item_after", itemAfter.ToString(), 
			"complete_status", "1",
			"app_ver", Post.AppVer,
			"pruduct_id", productId, 
			"cash_value", cashValue.ToString(), 
			"order_number", orderId
			);
		this.purchaseOperation.Start();
	}
	private void SendPurchaseDataSuccess(JsonOperation jo){

	}
	private void SendPurchaseDataFailure(JsonOperation jo){
		
	}
}
