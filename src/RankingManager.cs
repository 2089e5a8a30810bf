using System;
using UnityEngine;

public class RankingManager : MonoBehaviour
{
	/// <summary>
	/// Whether the ranking was opened from the stage select rather than the title.
	/// </summary>
	public static bool stageSelectToRankingFlag;

	public class RankList
	{
		[Serializable]
		public class Rank
		{
		}
	}
}
