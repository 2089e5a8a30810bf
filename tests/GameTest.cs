using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine, a fresh data folder and a first run of the game.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "match3-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "test-device");
		Environment.SetEnvironmentVariable("GAME_COUNTRY", "US");
		// No server answers unless a test starts one.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/rest");
		Reset();
	}

	/// <summary>As if the app were started anew: no objects, the scenes registered again, and
	/// SaveData, which loads once per run of the app, loading again.</summary>
	protected static void Reset()
	{
		Engine.Reset();
		Scenes.Register();
		SetStatic(typeof(SaveData), "initFlag", true);
		WorldManager.worldMode = WorldManager.Mode.Normal;
		Array.Fill((int[])typeof(WorldManager).GetField("worldNumbers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), -1);
		StageSelectManager.firstFlag = true;
		StageSelectManager.ReadyWindowStartOpen = false;
		SetStatic(typeof(StageSelectManager), "autoNextStageOpen", false);
		EventRankingManager.CurrentScore = 0;
		ObveZa.Android.Billing.BillingManager.Paid = false;
		Cross.Android.BillingController.Paid = false;
		SetStatic(typeof(StageModeManager), "firstClearFlag", false);
		StageData.stageNumber = 0;
		StageData.EndlessEventFlag = false;
		BlockManager.startCreateBlocks.Clear();
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	/// <summary>Starts the game in a scene of the example.</summary>
	protected static void Start(string scene = "ModeSelect")
	{
		Engine.Load(scene);
		Engine.Run(1);
	}

	/// <summary>The map after a start whose save holds that many stages of the given stars.</summary>
	protected static StageSelectManager Map(int cleared = 0, int stars = 3)
	{
		Start();
		SaveData.instance.data.stageStars.AddRange(Enumerable.Repeat(stars, cleared));
		Engine.Load("StageSelect000");
		Engine.Run(2);
		return (StageSelectManager)UnityEngine.Object.FindObjectOfType(typeof(StageSelectManager));
	}

	/// <summary>Quits the game (it saves) and starts it again over the same data folder.</summary>
	protected static void Restart(string scene = "ModeSelect")
	{
		Engine.Quit();
		Reset();
		Start(scene);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
	}

	/// <summary>Runs frames until the condition holds (false after a second of them): a request a
	/// coroutine waits on is answered by the next frame.</summary>
	protected static bool WaitFor(Func<bool> condition)
	{
		return Engine.RunUntil(condition, 60);
	}

	/// <summary>A tap on an active object found by name or path, and two frames.</summary>
	protected static void Tap(string name)
	{
		Assert.True(Engine.Tap(Example.Host.Find(name)), "cannot tap " + name);
		Engine.Run(2);
	}

	protected static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	protected static T Named<T>(string name) where T : Component
	{
		foreach (T found in Resources.FindObjectsOfTypeAll(typeof(T)))
			if (found.name == name) return found;
		return null;
	}

	protected static void LoadScene(Action builder)
	{
		Engine.RegisterScene("Test", builder);
		Engine.Load("Test");
	}
}
