using System.Collections.Generic;

/// <summary>
/// The worlds and modes of stages, and the current stage.
/// </summary>
public static class WorldManager
{
	public enum Mode
	{
		Normal,
		Difficult,
		Pc,
		Saturday_Sunday,
		Monday,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Event1,
	}

	public static Mode worldMode;

	public static int GetStageNumber()
	{
		return StageData.stageNumber;
	}

	public static void SetStageNumber(int stageNumber)
	{
		StageData.stageNumber = stageNumber;
	}

	public static int GetWorldNumber()
	{
		return 0;
	}

	public static void SetWorldNumber(int worldNumber)
	{
	}

	public static int GetStageTotal()
	{
		return StageData.stageTotal;
	}

	public static List<int> GetStageStars()
	{
		return SaveData.instance.data.stageStars;
	}

	public static int GetStageStarsCount()
	{
		return GetStageStars().Count;
	}

	public static int getStageStarsNum()
	{
		return 0;
	}

	public static string GetStageName()
	{
		return string.Empty;
	}

	public static string GetStageData(int row, StageData.DataOffset column)
	{
		return "0";
	}

	public static int GetStageNumberAsServer()
	{
		return GetStageNumber();
	}

	public static string GetBackgroundSpriteName()
	{
		return string.Empty;
	}

	public static void SaveStarData(List<int> stageStars, int stageNumber, int starTotal)
	{
	}

	public static void LoadStageData()
	{
	}

	public static void InitDebugDevice()
	{
	}
}
