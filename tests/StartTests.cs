/*
 * This test feeds the lines of example/start.txt one at a time into a Host that writes to a
 * StringWriter, while a TestServer is running. It then looks in the text for the screens, dialog
 * and touch count a new session should show.
 */
using System.IO;
using Example;
using StandIn;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TapsGoFromTheTitleToTheMapAndIntoAStage()
	{
		StringWriter screen = new StringWriter();
		Host host = new Host(screen);
		using (new TestServer())
		{
			// A fixed seed keeps the dialog and counts the same from run to run, for example the
			// "7" rest touches.
			Engine.Seed(1);
			Engine.Load("ModeSelect");
			// The path climbs four levels from the build output to reach the example folder. The
			// loop stops at the first line for which Run returns false.
			foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "../../../../example/start.txt")))
				if (!host.Run(line)) break;
		}

		string shown = screen.ToString();
		Assert.Contains("ModeSelect/TitleWindow/Start [button]", shown);
		Assert.Contains("StageSelect/LoginBonus/LoginBonusPanel/itemLabel \"You got Egg", shown);
		Assert.Contains("StageSelect/ReadyWindow/Play [button]", shown);
		Assert.Contains("== Stage ==", shown);
		Assert.Contains("Brett, Wake up!", shown);
		Assert.Contains("\"Line up 3 marks.\"", shown);
		Assert.Contains("\"Let's increase the score.\"", shown);
		Assert.Contains("Stage/restTouchLabel \"7\"", shown);
		// No line in the script may hit something that can't be tapped.
		Assert.DoesNotContain("cannot tap", shown);
	}
}
