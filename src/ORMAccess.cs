using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The save database, a SQLite file in the data folder: integer and string rows by the ids of
/// SaveData's indexes, scores, and stage stars by mode and stage number.
/// </summary>
public class ORMAccess : MonoBehaviour
{
	public const string StageTable = "tbl_stage";
	const string Schema =
		"CREATE TABLE IF NOT EXISTS tbl_data_int (id INTEGER PRIMARY KEY, data INTEGER);" +
		"CREATE TABLE IF NOT EXISTS tbl_data_str (id INTEGER PRIMARY KEY, data TEXT);" +
		"CREATE TABLE IF NOT EXISTS tbl_score (id INTEGER PRIMARY KEY AUTOINCREMENT, score INTEGER);" +
		"CREATE TABLE IF NOT EXISTS " + StageTable + " (mode INTEGER, stage INTEGER, stars INTEGER, PRIMARY KEY (mode, stage));";

	readonly System.Lazy<SqliteConnection> connection = new System.Lazy<SqliteConnection>(() => Open(Path.Combine(Application.persistentDataPath, "save.db")));

	/// <summary>
	/// The open database, created on first use; null when it can't be opened.
	/// </summary>
	public SqliteConnection dbManager
	{
		get { return connection.Value; }
	}

	static SqliteConnection Open(string file)
	{
		try
		{
			SqliteConnection db = new SqliteConnection("Data Source=" + file);
			db.Open();
			Command(db, Schema).ExecuteNonQuery();
			return db;
		}
		catch(SqliteException e)
		{
			Debug.Log("save database " + file + " can't be opened: " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// A command with its values as parameters: $0, $1, ...
	/// </summary>
	public static SqliteCommand Command(SqliteConnection db, string sql, params object[] values)
	{
		SqliteCommand command = db.CreateCommand();
		command.CommandText = sql;
		for(int i = 0; i < values.Length; i++)
		{
			command.Parameters.AddWithValue("$" + i, values[i] ?? System.DBNull.Value);
		}
		return command;
	}

	public List<Tbl_Data_Int> GetDataInt()
	{
		List<Tbl_Data_Int> rows = new List<Tbl_Data_Int>();
		using(SqliteDataReader reader = Command(dbManager, "SELECT id, data FROM tbl_data_int ORDER BY id").ExecuteReader())
		{
			while(reader.Read())
			{
				rows.Add(new Tbl_Data_Int { Id = reader.GetInt32(0), Data = reader.GetInt32(1) });
			}
		}
		return rows;
	}

	public List<Tbl_Data_Str> GetDataStr()
	{
		List<Tbl_Data_Str> rows = new List<Tbl_Data_Str>();
		using(SqliteDataReader reader = Command(dbManager, "SELECT id, data FROM tbl_data_str ORDER BY id").ExecuteReader())
		{
			while(reader.Read())
			{
				rows.Add(new Tbl_Data_Str { Id = reader.GetInt32(0), Data = reader.IsDBNull(1) ? null : reader.GetString(1) });
			}
		}
		return rows;
	}

	/// <summary>
	/// Every score kept, the best first.
	/// </summary>
	public List<Tbl_Score> GetDataScore()
	{
		List<Tbl_Score> rows = new List<Tbl_Score>();
		using(SqliteDataReader reader = Command(dbManager, "SELECT id, score FROM tbl_score ORDER BY score DESC, id").ExecuteReader())
		{
			while(reader.Read())
			{
				rows.Add(new Tbl_Score { Id = reader.GetInt32(0), Score = reader.GetInt32(1) });
			}
		}
		return rows;
	}

	public void UpdateDataInt(int id, int data)
	{
		Command(dbManager, "INSERT OR REPLACE INTO tbl_data_int (id, data) VALUES ($0, $1)", id, data).ExecuteNonQuery();
	}

	public void UpdateDataStr(int id, string data)
	{
		Command(dbManager, "INSERT OR REPLACE INTO tbl_data_str (id, data) VALUES ($0, $1)", id, data).ExecuteNonQuery();
	}

	/// <summary>
	/// Keeps one more score.
	/// </summary>
	public void UpdateDataScore(int score)
	{
		Command(dbManager, "INSERT INTO tbl_score (score) VALUES ($0)", score).ExecuteNonQuery();
	}

	/// <summary>
	/// The stars of one stage of a mode (WorldManager.Mode as a number).
	/// </summary>
	public void UpdateStage(int mode, int stage, int stars)
	{
		Command(dbManager, "INSERT OR REPLACE INTO " + StageTable + " (mode, stage, stars) VALUES ($0, $1, $2)", mode, stage, stars).ExecuteNonQuery();
	}
}
