/// <summary>
/// Shows the stage's missions before play.
/// </summary>
public class MissionWindow : MessageWindow
{
}
