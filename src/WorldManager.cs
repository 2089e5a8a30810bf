using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	/// <summary>
	/// Each mode's world, -1 until its map is first shown.
	/// </summary>
	static readonly int[] worldNumbers = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
	static readonly Dictionary<Mode, string[][]> tables = new Dictionary<Mode, string[][]>();

	/// <summary>
	/// The mode's stage table, Resources/Stages/(mode).csv: a line a stage after the line
	/// that names the columns (StageData.DataOffset).
	/// </summary>
	static string[][] Table(Mode mode)
	{
		string[][] table;
		if(!tables.TryGetValue(mode, out table))
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Stages", mode + ".csv");
			List<string[]> rows = new List<string[]>();
			if(File.Exists(file))
			{
				foreach(string line in File.ReadAllLines(file).Skip(1))
				{
					if(line.Trim().Length > 0)
					{
						rows.Add(line.Split(','));
					}
				}
			}
			tables[mode] = table = rows.ToArray();
		}
		return table;
	}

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
		return worldNumbers[(int)worldMode];
	}

	public static void SetWorldNumber(int worldNumber)
	{
		worldNumbers[(int)worldMode] = worldNumber;
	}

	/// <summary>
	/// The current mode's number of stages.
	/// </summary>
	public static int GetStageTotal()
	{
		return StageData.stageTotal = Table(worldMode).Length;
	}

	public static List<int> GetStageStars()
	{
		return StarList(worldMode);
	}

	/// <summary>
	/// How many stages of the current mode have stars.
	/// </summary>
	public static int GetStageStarsCount()
	{
		return GetStageStars().Count;
	}

	/// <summary>
	/// The current mode's stars added up.
	/// </summary>
	public static int getStageStarsNum()
	{
		return GetStageStars().Sum();
	}

	public static string GetStageName()
	{
		return worldMode + " " + GetStageNumber();
	}

	/// <summary>
	/// A cell of the current mode's table; row 0 is stage 1.
	/// </summary>
	public static string GetStageData(int row, StageData.DataOffset column)
	{
		return Table(worldMode)[row][(int)column];
	}

	/// <summary>
	/// The stage number with the mode in the thousands: Difficult 3 is 1003.
	/// </summary>
	public static int GetStageNumberAsServer()
	{
		return (int)worldMode * 1000 + GetStageNumber();
	}

	public static string GetBackgroundSpriteName()
	{
		return "bg_" + worldMode.ToString().ToLower() + "_" + (GetWorldNumber() + 1);
	}

	/// <summary>
	/// Developers' test devices get nothing here: there are none on a player's phone.
	/// </summary>
	public static void InitDebugDevice()
	{
	}

	/// <summary>
	/// The star list of a mode: SaveData's stageStars in Normal, the matching
	/// stageStarsData list otherwise.
	/// </summary>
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

	/// <summary>
	/// Keeps the stars of the current mode's stages and saves each of them.
	/// </summary>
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

	/// <summary>
	/// Every mode's star list from the saved stage stars.
	/// </summary>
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
}
