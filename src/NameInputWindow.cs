/// <summary>
/// Where the player enters a user name.
/// </summary>
public class NameInputWindow : MessageWindow
{
}
