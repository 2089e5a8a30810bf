using System;
using System.IO;
using System.Reflection;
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
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "test-device");
		Environment.SetEnvironmentVariable("GAME_COUNTRY", "US");
		// SaveData loads once per run of the app.
		typeof(SaveData).GetField("initFlag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
	}

	/// <summary>Sets a private [SerializeField], as the inspector does.</summary>
	protected static void Wire(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	/// <summary>The persistent Main object every scene holds.</summary>
	protected static GameObject MainObject()
	{
		GameObject main = new GameObject("Main");
		MainManager mainManager = main.AddComponent<MainManager>();
		Wire(main.AddComponent<SaveData>(), "mainManager", mainManager);
		main.AddComponent<SceneManager2>();
		return main;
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
