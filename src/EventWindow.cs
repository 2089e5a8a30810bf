using System;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

public class EventWindow : MonoBehaviour
{
	/// <summary>
	/// Keeps the better of this score and the saved best of the endless event, and posts the score.
	/// EventRankingManager.CurrentScore learns the saved best first, so a new record is told against
	/// it.
	/// </summary>
	public static void SaveUserEventData(int score)
	{
		SaveData.Data data = SaveData.instance.data;
		EventRankingManager.CurrentScore = Math.Max(EventRankingManager.CurrentScore, data.endressScore);
		if(score > data.endressScore)
		{
			data.endressScore = score;
			SaveData.instance.Save();
		}
		JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/battle/insertEventUserScore",
			"device_id", Global.deviceId,
			"user_state01", score.ToString(),
			"app_ver", Post.AppVer).Start();
	}
}
