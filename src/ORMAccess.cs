using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The save database.
/// </summary>
public class ORMAccess : MonoBehaviour
{
	public SqliteConnection dbManager;

	public List<Tbl_Data_Int> GetDataInt()
	{
		return new List<Tbl_Data_Int>();
	}

	public List<Tbl_Data_Str> GetDataStr()
	{
		return new List<Tbl_Data_Str>();
	}

	public List<Tbl_Score> GetDataScore()
	{
		return new List<Tbl_Score>();
	}

	public void UpdateDataInt(int id, int data)
	{
	}

	public void UpdateDataStr(int id, string data)
	{
	}

	public void UpdateDataScore(int score)
	{
	}

	public void UpdateStage(int mode, int stage, int stars)
	{
	}
}
