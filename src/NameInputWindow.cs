/// <summary>
/// Where the player enters a user name.
/// </summary>
public class NameInputWindow : MessageWindow
{
	public UIInput input;

	/// <summary>
	/// What the window's OK calls: keeps the typed name in the save, then closes.
	/// </summary>
	void Decide()
	{
		SaveData.instance.data.userName = input.value;
		SaveData.instance.Save();
		Close();
	}
}
