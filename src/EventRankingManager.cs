using UnityEngine;

public class EventRankingManager : MonoBehaviour
{
	/// <summary>
	/// The player's best score in the endless event.
	/// </summary>
	public static int CurrentScore;
}
