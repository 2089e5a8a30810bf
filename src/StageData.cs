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
	}
}
