/*
 * Runs the game's server calls against a TestServer that lives for one using block: the login
 * bonus, saving and loading a user status, moving a player to a new device with its codes, and the
 * callbacks when no server answers. Service calls take a success, a failure and a finally
 * callback, in that order, before their arguments. Status and Codes are the JSON shapes read back,
 * and SaveStatus and LoadStatus wrap the calls in WaitFor so that each returns only after its
 * answer.
 */
using System;
using ObveZa.MonoBehaviour.WWW.Json;
using StandIn;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
	public class Status
	{
		public string user_name;
		public string user_state01;
		public string delete_flg;
	}

	public class Codes
	{
		public string change_code;
		public string invitation_code;
	}

	/// <summary>A player's status at a stage, as the game sends it.</summary>
	static void SaveStatus(string device, int stage)
	{
		bool saved = false;
		// The stage number is the value the server returns as user_state01.
		Service.UpdateUserStatus(jo => saved = true, null, null, "1", device, "us", "Player", stage, 99.5, 300, 30, "", "1_1");
		Assert.True(WaitFor(() => saved));
	}

	static Status LoadStatus(string device)
	{
		Status status = null;
		Service.LoadUserStatusJewel12(jo => status = jo.GetJson<Status>(), null, null, device);
		Assert.True(WaitFor(() => status != null));
		return status;
	}

	/// <summary>
	/// A request a coroutine waits on is answered by the next frame, however fast frames run.
	/// </summary>
	[Fact]
	public void TheLoginBonusOpensOnceADayAndItsBoxGivesItsEggs()
	{
		using (TestServer server = new TestServer())
		{
			Map();
			LoginBonus bonus = Named<LoginBonus>("LoginBonus");
			Assert.True(bonus.loginBonusPanel.activeSelf);
			Engine.Run(70);
			Assert.True(bonus.window.gameObject.activeSelf);

			LoginBonusBase box = bonus.loginbase[1];
			// Box 1's item decides the diamonds expected: 1 for Diamond1, 3 for Diamond2,
			// otherwise 0.
			int eggs = box.item == LoginBonus.Items.Diamond1 ? 1 : box.item == LoginBonus.Items.Diamond2 ? 3 : 0;
			Engine.Tap(box.gameObject);
			Engine.Run(2);
			// The tap on box 2 must change nothing: the diamonds match box 1 alone, and box 0's
			// collider is off.
			Engine.Tap(bonus.loginbase[2].gameObject);
			Engine.Run(100);
			Assert.True(bonus.CloseButton.activeSelf);
			Assert.Equal(eggs, SaveData.instance.data.diamondPoint);
			Assert.False(bonus.loginbase[0].GetComponent<BoxCollider>().enabled);
			Engine.Run(2);
			// The server records a single insertUserItems history row whose user_state01 is the
			// number of diamonds won.
			Assert.Equal(eggs.ToString(), Assert.Single(server.server.Rows("history/insertUserItems"))["user_state01"]);

			Restart();
			Assert.Equal(eggs, SaveData.instance.data.diamondPoint);
			Engine.Load("StageSelect000");
			Engine.Run(60);
			Assert.False(Named<LoginBonus>("LoginBonus").loginBonusPanel.activeSelf);

			// Moving the server clock a day ahead makes the next map load open the bonus again,
			// which the same day after a restart did not.
			server.server.Clock = () => DateTime.Now.AddDays(1);
			Engine.Load("StageSelect000");
			Engine.Run(2);
			Assert.True(Named<LoginBonus>("LoginBonus").loginBonusPanel.activeSelf);
		}
	}

	[Fact]
	public void AUserStatusIsKeptAndLoaded()
	{
		using (TestServer server = new TestServer())
		{
			Start();
			SaveStatus("device-a", 12);
			Status status = LoadStatus("device-a");
			Assert.Equal("Player", status.user_name);
			Assert.Equal("12", status.user_state01);

			bool deleted = false;
			Service.UpdateUserStatusDeleteFlg(jo => deleted = true, null, null, "device-a");
			Assert.True(WaitFor(() => deleted));
			Assert.Equal("0", server.server.state.statuses["device-a"]["delete_flg"]);
		}
	}

	[Fact]
	public void ADeviceTransferNeedsBothCodes()
	{
		using (TestServer server = new TestServer())
		{
			Start();
			SaveStatus("old-device", 40);
			Codes codes = null;
			Service.DeviceLoadChangeCode(jo => codes = jo.GetJson<Codes>(), null, null, "old-device");
			Assert.True(WaitFor(() => codes != null));

			bool refused = false, finished = false;
			// A wrong change code calls the failure callback, and the finally callback still runs.
			Service.DeviceExecuteDeviceChange(null, jo => refused = true, jo => finished = true, "new-device", codes.invitation_code, "00000000");
			Assert.True(WaitFor(() => finished));
			Assert.True(refused);

			bool moved = false;
			Service.DeviceExecuteDeviceChange(jo => moved = true, null, null, "new-device", codes.invitation_code, codes.change_code);
			Assert.True(WaitFor(() => moved));
			// With both codes, the status saved at stage 40 now loads under new-device.
			Assert.Equal("40", LoadStatus("new-device").user_state01);
		}
	}

	[Fact]
	public void WithNoServerFailureAndFinallyAreCalled()
	{
		Start();
		bool succeeded = false, failed = false, finished = false;
		// With no TestServer the request fails: the failure and finally callbacks run, and success
		// does not.
		JsonManager.Create(URL.InsertUserAction, jo => succeeded = true, jo => failed = true, jo => finished = true, "device_id", "x").Start();
		Assert.True(WaitFor(() => finished));
		Assert.True(failed);
		Assert.False(succeeded);
	}
}
