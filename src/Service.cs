/*
 * Wraps each server call as a JSON operation. Every method builds a request from a fixed endpoint
 * and alternating name/value string arguments, starts it at once and returns the running
 * operation. Results reach callers through the success, failure and finally callbacks passed in,
 * except where no callbacks are supplied. Numbers are turned into strings before they are sent.
 */
using System;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

/// <summary>
/// サービス.
/// </summary>
public static class Service{
	/// <summary>
	/// ユーザステータスを更新.
	/// </summary>
	/// <param name="success">成功した際のコールバック</param>
	/// <param name="failure">失敗した際のコールバック</param>
	/// <param name="finally">通信終了時のコールバック</param>
	/// <param name="appVer">クライアントで取得したアプリのバージョン</param>
	/// <param name="deviceId">クライアントで取得した端末のID</param>
	/// <param name="country">クライアントで取得した言語(ja, en等)</param>
	/// <param name="userName">ユーザ名</param>
	/// <param name="stage">ステージ</param>
	/// <param name="playTime">プレイ時間</param>
	/// <param name="endressScore">エンドレス高得点</param>
	/// <param name="star">星</param>
	/// <param name="userAchieve">達成条件</param>
	/// <param name="userItems">アイテム</param>
	public static JsonOperation UpdateUserStatus(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally,string appVer, string deviceId, string country,string userName,int stage,double playTime,int endressScore,int star,string userAchieve,string userItems){
		// Arguments after the callbacks are read as name,value pairs, so swapping two would send a
		// value under the wrong name. Stage, play time, endless score and stars go out as
		// user_state01 to 04, and playTime is cast to int first, so 125.9 is sent as 125.
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/user/updateUserStatus", success, failure, @finally,
			"app_ver",appVer
			,"device_id",deviceId
			,"country_code",country
			,"user_name",userName
			,"user_state01",stage.ToString()
			,"user_state02",((int)playTime).ToString()
			,"user_state03",endressScore.ToString()
			,"user_state04",star.ToString()
			,"user_achieve",userAchieve
			,"user_items",userItems
		);
		// Start runs before returning, so the request is already under way when the caller
		// receives the operation.
		jsonOperation.Start();
		return jsonOperation;
	}
	/// <summary>
	/// ユーザステータスの削除フラグを更新.
	/// </summary>
	/// <param name="success">成功した際のコールバック</param>
	/// <param name="failure">失敗した際のコールバック</param>
	/// <param name="finally">通信終了時のコールバック</param>
	/// <param name="deviceId">クライアントで取得した端末のID</param>
	public static JsonOperation UpdateUserStatusDeleteFlg(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally,string deviceId){
		// This uses the same endpoint as UpdateUserStatus but sends only the device id and a fixed
		// delete_flg of "0".
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/user/updateUserStatus", success, failure, @finally,
			"device_id",deviceId
			,"delete_flg","0"
		);
		jsonOperation.Start();
		return jsonOperation;
	}
	/// <summary>
	/// ユーザステータスを取得.
	/// </summary>
	/// <param name="success">成功した際のコールバック</param>
	/// <param name="failure">失敗した際のコールバック</param>
	/// <param name="finally">通信終了時のコールバック</param>
	/// <param name="deviceId">クライアントで取得した端末のID</param>
	public static JsonOperation LoadUserStatusJewel12(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally,string deviceId){
		// Only the device id is sent, and whatever the server returns is handed to the callbacks.
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/user/loadUserStatusJewel12", success, failure, @finally,
			"device_id",deviceId
		);
		jsonOperation.Start();
		return jsonOperation;
	}
	public static JsonOperation InsertFacebook(string facebookId, string requestId, int int01, int int02, int int03, int int04, int int05, string string01, string string02, string string03, string string04, string string05){
		// No callbacks are passed here, so the returned operation is the caller's only handle on
		// the request. The five int fields are sent as decimal strings, so 7 becomes "7".
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/facebook/insertFacebook",
			"facebook_id",facebookId
			,"request_id",requestId
			,"int01",int01.ToString()
			,"int02",int02.ToString()
			,"int03",int03.ToString()
			,"int04",int04.ToString()
			,"int05",int05.ToString()
			,"string01",string01
			,"string02",string02
			,"string03",string03
			,"string04",string04
			,"string05",string05
		);
		jsonOperation.Start();
		return jsonOperation;
	}
	/// <summary>
	/// Facebookユーザを更新.
	/// </summary>
	public static JsonOperation UpdateFacebookUser(){
		// Convenience form that uses the current FB.UserId, an empty request id and no callbacks.
		return UpdateFacebookUser(FB.UserId, string.Empty, null, null, null);
	}
	/// <summary>
	/// Facebookユーザを更新.
	/// </summary>
	/// <param name="success">成功した際のコールバック</param>
	/// <param name="failure">失敗した際のコールバック</param>
	/// <param name="finally">通信終了時のコールバック</param>
	public static JsonOperation UpdateFacebookUser(string facebookId, string requestId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally){
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/facebook/updateFacebookUser", success, failure, @finally,
		    "facebook_id", facebookId,
		    "request_id", requestId
		);
		jsonOperation.Start();
		return jsonOperation;
	}
	/// <summary>
	/// デバイス変更コードをロード.
	/// </summary>
	/// <param name="success">成功した際のコールバック</param>
	/// <param name="failure">失敗した際のコールバック</param>
	/// <param name="finally">通信終了時のコールバック</param>
	/// <param name="deviceId">クライアントで取得した端末のID</param>
	public static JsonOperation DeviceLoadChangeCode(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string deviceId){
		// Only the device id is sent to the change-code endpoint, and the reply reaches the caller
		// through the callbacks.
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/device/loadChangeCode", success, failure, @finally,
			"device_id",deviceId
		);
		jsonOperation.Start();
		return jsonOperation;
	}
	/// <summary>
	/// デバイスを変更する処理を行う、引き継き完了.
	/// </summary>
	/// <param name="success">成功した際のコールバック</param>
	/// <param name="failure">失敗した際のコールバック</param>
	/// <param name="finally">通信終了時のコールバック</param>
	/// <param name="deviceId">クライアントで取得した端末のID</param>
	public static JsonOperation DeviceExecuteDeviceChange(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string deviceId, string invitationCode, string changeCode){
		// invitationCode and changeCode are passed through exactly as given, with no checks here,
		// so empty or null values reach JsonManager.Create unchanged.
		JsonOperation jsonOperation = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/device/executeDeviceChange", success, failure, @finally,
			"device_id",deviceId
			,"invitation_code",invitationCode
			,"change_code",changeCode
		);
		jsonOperation.Start();
		return jsonOperation;
	}
}
