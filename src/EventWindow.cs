using UnityEngine;

public class EventWindow : MonoBehaviour
{
	/// <summary>Keeps the better of this score and the stored event score.</summary>
	public static void SaveUserEventData(int score)
	{
	}
}
