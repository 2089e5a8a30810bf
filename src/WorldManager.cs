using System.Collections.Generic;
using Microsoft.Data.Sqlite;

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

	/// <summary>The star list of a mode: SaveData's stageStars in Normal, the matching
	/// stageStarsData list otherwise.</summary>
	static List<int> StarList(Mode mode)
	{
		SaveData.StageStarsData lists = SaveData.instance.stageStarsData;
		switch(mode)
		{
		case Mode.Difficult: return lists.difficult;
		case Mode.Saturday_Sunday: return lists.saturday_sunday;
		case Mode.Monday: return lists.monday;
		case Mode.Tuesday: return lists.tuesday;
		case Mode.Wednesday: return lists.wednesday;
		case Mode.Thursday: return lists.thursday;
		case Mode.Friday: return lists.friday;
		case Mode.Event1: return lists.eventStage1;
		default: return SaveData.instance.data.stageStars;
		}
	}

	/// <summary>Keeps the stars of the current mode's stages and saves each of them.</summary>
	public static void SaveStarData(List<int> stageStars, int stageNumber, int starTotal)
	{
		List<int> stars = StarList(worldMode);
		if(stars != stageStars)
		{
			stars.Clear();
			stars.AddRange(stageStars);
		}
		for(int i = 0; i < stars.Count; i++)
		{
			SaveData.instance.StageSave((int)worldMode, i + 1, stars[i]);
		}
	}

	/// <summary>Every mode's star list from the saved stage stars.</summary>
	public static void LoadStageData()
	{
		SaveData.instance.data.stageStars.Clear();
		SaveData.instance.stageStarsData = new SaveData.StageStarsData();
		SqliteCommand command = ORMAccess.Command(SaveData.instance.oRMAccess.dbManager, "SELECT mode, stage, stars FROM " + ORMAccess.StageTable + " ORDER BY mode, stage");
		using(SqliteDataReader reader = command.ExecuteReader())
		{
			while(reader.Read())
			{
				List<int> stars = StarList((Mode)reader.GetInt32(0));
				int stage = reader.GetInt32(1);
				while(stars.Count < stage)
				{
					stars.Add(0);
				}
				stars[stage - 1] = reader.GetInt32(2);
			}
		}
	}

	public static void InitDebugDevice()
	{
	}
}
