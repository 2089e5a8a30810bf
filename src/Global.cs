using UnityEngine;

/// <summary>
/// Device values read once at start (SaveData.InitGlobal) and the behaviour that runs the game's
/// coroutines, such as server requests.
/// </summary>
public static class Global
{
	public static string country;
	public static string deviceId;
	public static MonoBehaviour mono;
}
