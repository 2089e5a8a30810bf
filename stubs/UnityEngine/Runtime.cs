// Stand-in for Unity's runtime services: Time, Input (set by the host each frame), Debug,
// Resources, PlayerPrefs (a file in the data folder), Application (scenes, data folder, URLs),
// Screen, Handheld, coroutine yields and the serialization attributes.
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameStep;
		internal static float scaledTime;

		/// <summary>The host's frame step times timeScale.</summary>
		public static float deltaTime
		{
			get { return frameStep * timeScale; }
		}

		public static float smoothDeltaTime
		{
			get { return deltaTime; }
		}

		public static float timeScale { get; set; } = 1f;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>The host sets the mouse and touches before each frame; presses of button 0, the one
	/// the game asks about, last one frame.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static bool buttonDown;
		internal static bool buttonUp;

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return buttonDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return buttonUp;
		}
	}

	public static class Debug
	{
		/// <summary>Written to standard error, apart from the host's screen.</summary>
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>Answers from the objects the host registered under that path.</summary>
		public static Object Load(string path)
		{
			Object found;
			return registered.TryGetValue(path, out found) ? found : null;
		}

		/// <summary>An array of the given type: live objects, inactive ones included.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>(Engine.FindAll(type, true));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	/// <summary>Kept in the file "playerprefs" in the data folder, rewritten on every change.</summary>
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			string file = Path.Combine(Application.persistentDataPath, "playerprefs");
			if (loadedFrom != file)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.LastIndexOf('\t');
						values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
					}
				}
				loadedFrom = file;
			}
			return values;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(loadedFrom, lines);
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}
	}

	public static class Application
	{
		/// <summary>This is the device, not the editor.</summary>
		public static bool isEditor
		{
			get { return false; }
		}

		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>Loads a scene the host registered, at the end of the current frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		/// <summary>GAME_DATA_DIR, else a folder in this user's local application data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "match3");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>Prints the address; there is no browser here.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 480; }
		}
	}

	public static class Handheld
	{
		internal static bool activityIndicator;

		public static void StartActivityIndicator()
		{
			activityIndicator = true;
		}

		public static void StopActivityIndicator()
		{
			activityIndicator = false;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>Waits in game time (scaled by timeScale).</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
