using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The master data.
/// </summary>
public class ORMAccessMst : MonoBehaviour
{
	public SqliteConnection dbManager;

	public Mst_Cat GetMstCatStageCondition(int stage)
	{
		return null;
	}
}
