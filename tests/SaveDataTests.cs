using System.Linq;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void UserItemsStringRoundTripsEveryField()
	{
		LoadScene(() => MainObject());
		SaveData save = SaveData.instance;
		for (int i = 0; i <= 30; i++) save.SetUserItems(i, 100 + i);

		string joined = save.JoinUserItems();
		Assert.Equal(string.Join("_", Enumerable.Range(100, 31)), joined);

		save.data = new SaveData.Data();
		string[] parts = joined.Split('_');
		for (int i = 0; i < parts.Length; i++) save.SetUserItems(i, int.Parse(parts[i]));
		Assert.Equal(joined, save.JoinUserItems());
	}

	[Fact]
	public void PlayTimeTravelsAsWholeSeconds()
	{
		LoadScene(() => MainObject());
		SaveData.instance.data.playTime = 1234.9;
		string[] parts = SaveData.instance.JoinUserItems().Split('_');
		Assert.Equal("1234", parts[15]);
	}
}
