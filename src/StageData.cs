/// <summary>
/// The current stage's number and the stage table's columns.
/// </summary>
public static class StageData
{
	public static int stageNumber;
	public static int stageTotal;
	public static bool EndlessEventFlag;
	public static bool NotUpdateFlag;

	public enum DataOffset
	{
		TouchTotal,
		ScoreTotal,
		TimeTotal,
		Star1,
		Star2,
		ToColor01,
		ToColor02,
		ToColor03,
		ToColor04,
		ToColor05,
		/// <summary>
		/// How many colours are in play.
		/// </summary>
		Colors,
		/// <summary>
		/// Clear blocks of each kind to drop to the bottom.
		/// </summary>
		ClearA,
		ClearB,
		ClearC,
		/// <summary>
		/// Fixed cells: nine rows split by "/", each nine cells "type:colour" or "." for a
		/// random one, split by spaces; empty for a random board.
		/// </summary>
		Board,
		/// <summary>
		/// Plate lives: nine rows of nine digits split by "/"; empty for none.
		/// </summary>
		Plates,
	}
}
