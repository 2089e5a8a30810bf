/*
 * Grants in-game currency after a completed Android purchase. Success maps the purchased product
 * id to a fixed increment of diamonds, continue tickets or chance points on the shared save data,
 * then saves it. The click entry point initializes billing with the saved user id and then hands
 * off to the base purchase flow.
 */
using UnityEngine;
using Cross.Android;

public class BillingControllerCustom : Cross.Android.BillingController{
	public override void Success(Cross.JsonOperation jo){
		// An id that matches no case adds nothing, but the save below still runs.
		switch(billingProductId){
		case Cross.Android.BillingProductId.diamond1:
			SaveData.instance.data.diamondPoint += 10;
			break;
		case Cross.Android.BillingProductId.diamond2:
			SaveData.instance.data.diamondPoint += 20;
			break;
		case Cross.Android.BillingProductId.diamond3:
			SaveData.instance.data.diamondPoint += 40;
			break;
		case Cross.Android.BillingProductId.diamond4:
			SaveData.instance.data.diamondPoint += 200;
			break;
		case Cross.Android.BillingProductId.diamond5:
			SaveData.instance.data.diamondPoint += 1000;
			break;
		case Cross.Android.BillingProductId.diamond6:
			SaveData.instance.data.diamondPoint += 2000;
			break;
		case Cross.Android.BillingProductId.continueticket:
			SaveData.instance.data.continuePoint += 1;
			break;
		case Cross.Android.BillingProductId.lifepoint:
			SaveData.instance.data.chancePoint += 5;
			break;
		}
		SaveData.instance.Save();
	}

	/// <summary>
	/// Public wrapper so code outside the class can trigger the protected purchase flow below.
	/// </summary>
	public void OnClickExecuteOnCode(){
		this.OnClickExecute();
	}

	public override void Failure(Cross.JsonOperation jo){
	}

	public override void Finally(Cross.JsonOperation jo){
	}

	protected override void OnClickExecute(){
		// This must come before the base call so the purchase runs under the saved user id.
		BillingController.Initialize(SaveData.instance.data.user_id);
		base.OnClickExecute();
	}
}
