/*
 * Checks saving and loading: the user-items string, every saved field across a quit and restart, a
 * save on pause, stars kept per mode, the saved device id and the master table's stage conditions.
 * IntFields reflects over the public int fields of SaveData.Data so that the quit test can fill
 * and check each one with a distinct value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void UserItemsStringRoundTripsEveryField()
	{
		Start();
		SaveData save = SaveData.instance;
		// Fields 0 to 30 get the values 100 to 130, so the joined string is those 31 values
		// separated by underscores: 100_101_..._130.
		for (int i = 0; i <= 30; i++) save.SetUserItems(i, 100 + i);

		string joined = save.JoinUserItems();
		Assert.Equal(string.Join("_", Enumerable.Range(100, 31)), joined);

		// Parsing the string back onto a fresh Data must join to the same text.
		save.data = new SaveData.Data();
		string[] parts = joined.Split('_');
		for (int i = 0; i < parts.Length; i++) save.SetUserItems(i, int.Parse(parts[i]));
		Assert.Equal(joined, save.JoinUserItems());
	}

	static IEnumerable<FieldInfo> IntFields()
	{
		return typeof(SaveData.Data).GetFields().Where(f => f.FieldType == typeof(int));
	}

	[Fact]
	public void QuitSavesEveryRowAndTheNextStartLoadsIt()
	{
		Start();
		SaveData.Data data = SaveData.instance.data;
		int value = 1000;
		// Each int field gets its own value from 1000 upward, so a field saved or loaded into the
		// wrong row shows up as a mismatch.
		foreach (FieldInfo field in IntFields()) field.SetValue(data, value++);
		data.muteFlag = true;
		data.notificationFlag = true;
		data.playLockTimer = 123.7f;
		data.addChanceTimer = 12.5f;
		data.playTime = 99.5;
		data.userName = "Player";
		data.resisteredId = "registered";

		Restart();
		SaveData.Data loaded = SaveData.instance.data;
		// Restart must load a new Data object, so the checks read stored rows and not the same
		// instance.
		Assert.NotSame(data, loaded);
		value = 1000;
		foreach (FieldInfo field in IntFields()) Assert.Equal(value++, field.GetValue(loaded));
		Assert.True(loaded.muteFlag);
		Assert.True(loaded.notificationFlag);
		Assert.Equal(0, SaveData.instance.oRMAccess.GetDataInt().Single(row => row.Id == (int)SaveData.tbl_data_int_index.muteFlag).Data);
		// Both timers have counted down a frame since.
		Assert.InRange(loaded.playLockTimer, 122f, 123f);
		Assert.InRange(loaded.addChanceTimer, 12f, 12.5f);
		Assert.Equal(99.5, loaded.playTime);
		Assert.Equal("Player", loaded.userName);
		Assert.Equal("registered", loaded.resisteredId);
	}

	[Fact]
	public void PauseSavesForAnAppKilledInTheBackground()
	{
		Start();
		SaveData.instance.data.diamondPoint = 42;
		// Pausing alone saves: after a Reset with no quit, Start still loads 42 diamonds.
		Engine.Pause(true);

		Reset();
		Start();
		Assert.Equal(42, SaveData.instance.data.diamondPoint);
	}

	[Fact]
	public void StageStarsAreKeptPerModeAcrossARestart()
	{
		Start();
		WorldManager.SaveStarData(new List<int> { 3, 2, 1 }, 3, 1);
		WorldManager.worldMode = WorldManager.Mode.Difficult;
		// The first list is saved before the switch to Difficult and the second after it. On
		// restart they come back in data.stageStars and stageStarsData.difficult, and monday stays
		// empty.
		WorldManager.SaveStarData(new List<int> { 2 }, 1, 2);

		Restart();
		Assert.Equal(new[] { 3, 2, 1 }, SaveData.instance.data.stageStars);
		Assert.Equal(new[] { 2 }, SaveData.instance.stageStarsData.difficult);
		Assert.Empty(SaveData.instance.stageStarsData.monday);
	}

	[Fact]
	public void ASavedDeviceIdWinsOverTheDevice()
	{
		System.Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "first-device");
		Start();
		// The id is read from GAME_DEVICE_ID on the first start. After the variable changes, a
		// restart keeps the saved first-device.
		Assert.Equal("first-device", Global.deviceId);

		System.Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "second-device");
		Restart();
		Assert.Equal("first-device", Global.deviceId);
	}

	[Fact]
	public void MasterConditionsDecideByMovesLeft()
	{
		Start();
		ORMAccessMst master = SaveData.instance.oRMAccessMst;
		Mst_Cat late = master.GetMstCatStageCondition(21);
		// Stage 21's condition holds for {0, 1} and fails for {0, 0}, stage 5's holds for {0, 0},
		// and stage 999, which has no row, gives null.
		Assert.True(StageModeManager.CheckConditionAll(late, new List<int> { 0, 1 }));
		Assert.False(StageModeManager.CheckConditionAll(late, new List<int> { 0, 0 }));
		Assert.True(StageModeManager.CheckConditionAll(master.GetMstCatStageCondition(5), new List<int> { 0, 0 }));
		Assert.Null(master.GetMstCatStageCondition(999));
	}
}
