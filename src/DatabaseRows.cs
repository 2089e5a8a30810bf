/// <summary>
/// A row of integer save data, by SaveData.tbl_data_int_index.
/// </summary>
public class Tbl_Data_Int
{
	public int Id;
	public int Data;
}

/// <summary>
/// A row of string save data, by SaveData.tbl_data_str_index.
/// </summary>
public class Tbl_Data_Str
{
	public int Id;
	public string Data;
}

/// <summary>
/// A score kept by SaveData.ScoreSave.
/// </summary>
public class Tbl_Score
{
	public int Id;
	public int Score;
}

public class Tbl_User_Item
{
}

public class Mst_Level
{
}

/// <summary>
/// A stage's conditions: up to three patterns, each with its value; -1 for none.
/// </summary>
public class Mst_Cat
{
	public int condition_patterns1;
	public int condition_patterns1_value;
	public int condition_patterns2;
	public int condition_patterns2_value;
	public int condition_patterns3;
	public int condition_patterns3_value;
}
