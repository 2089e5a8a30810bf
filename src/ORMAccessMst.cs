using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The master data: the table in Resources/mst_cat.csv (integer columns named in its first line),
/// loaded into a database in memory on first use.
/// </summary>
public class ORMAccessMst : MonoBehaviour
{
	readonly Lazy<SqliteConnection> connection = new Lazy<SqliteConnection>(Open);

	/// <summary>
	/// The master database; null when it can't be loaded.
	/// </summary>
	public SqliteConnection dbManager
	{
		get { return connection.Value; }
	}

	static SqliteConnection Open()
	{
		SqliteConnection db = new SqliteConnection("Data Source=:memory:");
		db.Open();
		try
		{
			LoadTable(db, "mst_cat");
			return db;
		}
		catch(IOException e)
		{
			Debug.Log("master data can't be read: " + e.Message);
			db.Dispose();
			return null;
		}
	}

	static void LoadTable(SqliteConnection db, string table)
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", table + ".csv"));
		string[] columns = lines[0].Split(',');
		ORMAccess.Command(db, "CREATE TABLE " + table + " (" + string.Join(" INTEGER, ", columns) + " INTEGER)").ExecuteNonQuery();
		string[] places = new string[columns.Length];
		for(int i = 0; i < columns.Length; i++)
		{
			places[i] = "$" + i;
		}
		string insert = "INSERT INTO " + table + " VALUES (" + string.Join(", ", places) + ")";
		for(int row = 1; row < lines.Length; row++)
		{
			if(lines[row].Trim().Length == 0)
			{
				continue;
			}
			object[] values = Array.ConvertAll(lines[row].Split(','), cell => (object)int.Parse(cell));
			ORMAccess.Command(db, insert, values).ExecuteNonQuery();
		}
	}

	/// <summary>
	/// The conditions of that stage; null for a stage the table doesn't hold.
	/// </summary>
	public Mst_Cat GetMstCatStageCondition(int stage)
	{
		using(SqliteDataReader reader = ORMAccess.Command(dbManager, "SELECT condition_patterns1, condition_patterns1_value, condition_patterns2, condition_patterns2_value, condition_patterns3, condition_patterns3_value FROM mst_cat WHERE stage = $0", stage).ExecuteReader())
		{
			if(!reader.Read())
			{
				return null;
			}
			return new Mst_Cat
			{
				condition_patterns1 = reader.GetInt32(0), condition_patterns1_value = reader.GetInt32(1),
				condition_patterns2 = reader.GetInt32(2), condition_patterns2_value = reader.GetInt32(3),
				condition_patterns3 = reader.GetInt32(4), condition_patterns3_value = reader.GetInt32(5),
			};
		}
	}
}
