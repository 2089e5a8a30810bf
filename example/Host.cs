using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using StandIn;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The phone's side: typed commands become taps, touches and waits, and "show" prints the
	/// screen as text.
	/// </summary>
	public sealed class Host
	{
		const int DragFrames = 8;
		readonly TextWriter output;

		public Host(TextWriter output)
		{
			this.output = output;
		}

		/// <summary>Runs one command line; false once the game has quit.</summary>
		public bool Run(string line)
		{
			int hash = line.IndexOf('#');
			string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			float[] n = Numbers(rest);
			switch (words[0])
			{
			case "scene": SceneManager2.instance.Load(rest); break;
			case "tap": Touch(rest, go => Engine.Tap(go)); break;
			case "hold": Touch(rest, go => Engine.Press(go, true)); break;
			case "release": Touch(rest, go => Engine.Press(go, false)); break;
			case "swap": Swap((int)n[0], (int)n[1], (int)n[2], (int)n[3]); break;
			case "click": Click(new Vector3(n[0], n[1], 0)); break;
			case "drag": Drag(new Vector3(n[0], n[1], 0), new Vector3(n[2], n[3], 0)); break;
			case "pinch": Pinch(n[0], n[1]); break;
			case "wait": Engine.Run(Math.Max(1, (int)Math.Round(n[0] * 60))); break;
			case "type": Type(rest); break;
			case "show": Show(); break;
			case "quit": Engine.Quit(); return false;
			default: output.WriteLine("unknown command: " + words[0]); break;
			}
			return true;
		}

		static float[] Numbers(string text)
		{
			List<float> numbers = new List<float>();
			foreach (string word in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				float value;
				if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) numbers.Add(value);
			}
			while (numbers.Count < 4) numbers.Add(0);
			return numbers.ToArray();
		}

		void Touch(string name, Func<GameObject, bool> touch)
		{
			GameObject target = Find(name);
			if (target == null || !touch(target)) output.WriteLine("cannot tap " + name);
			Engine.Run(1);
		}

		/// <summary>Text into an input: "PATH TEXT".</summary>
		void Type(string rest)
		{
			string[] parts = rest.Split(' ', 2);
			GameObject target = Find(parts[0]);
			UIInput input = target == null ? null : target.GetComponent<UIInput>();
			if (input == null) output.WriteLine("cannot type into " + parts[0]);
			else input.value = parts.Length > 1 ? parts[1] : string.Empty;
			Engine.Run(1);
		}

		/// <summary>An active object by name, or by a path of names that ends in it ("ReadyWindow/Play").</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			{
				if (!go.activeInHierarchy) continue;
				Transform at = go.transform;
				int i = names.Length - 1;
				while (i >= 0 && at != null && at.name == names[i])
				{
					at = at.parent;
					i--;
				}
				if (i < 0) return go;
			}
			return null;
		}

		static void Click(Vector3 point)
		{
			Engine.SetMouse(point, true, false);
			Engine.Run(1);
			Engine.SetMouse(point, false, true);
			Engine.Run(1);
		}

		/// <summary>One finger from a to b: it goes down, moves, and lifts; the mouse follows it.</summary>
		static void Drag(Vector3 from, Vector3 to)
		{
			for (int i = 0; i <= DragFrames; i++)
			{
				Vector3 at = from + (to - from) * ((float)i / DragFrames);
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == DragFrames ? TouchPhase.Ended : TouchPhase.Moved;
				Engine.SetTouches(new UnityEngine.Touch { phase = phase, position = at });
				Engine.SetMouse(at, i == 0, i == DragFrames);
				Engine.Run(1);
			}
		}

		/// <summary>Two fingers about the screen's centre, their distance going from d1 to d2.</summary>
		static void Pinch(float d1, float d2)
		{
			Vector3 centre = new Vector3(240, 400, 0);
			for (int i = 0; i <= DragFrames; i++)
			{
				float half = (d1 + (d2 - d1) * i / DragFrames) / 2;
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == DragFrames ? TouchPhase.Ended : TouchPhase.Moved;
				Engine.SetTouches(
					new UnityEngine.Touch { phase = phase, position = centre - new Vector3(half, 0, 0) },
					new UnityEngine.Touch { phase = phase, position = centre + new Vector3(half, 0, 0) });
				Engine.Run(1);
			}
		}

		/// <summary>A finger drag on the board from one cell to another.</summary>
		void Swap(int row, int column, int row2, int column2)
		{
			BlockManager board = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));
			if (board == null || board.blocks == null)
			{
				output.WriteLine("no board");
				return;
			}
			Drag(board.eyeCamera.WorldToScreenPoint(board.blocks[row, column].transform.position),
				board.eyeCamera.WorldToScreenPoint(board.blocks[row2, column2].transform.position));
		}

		/// <summary>Every active object that shows something: open windows, buttons, label texts,
		/// sprite names, the ad last asked for; on a board, its rows as type:colour.</summary>
		public void Show()
		{
			output.WriteLine("== " + Engine.Scene + " ==" + (Time.timeScale != 1f ? " time x" + Time.timeScale : string.Empty));
			foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			{
				if (!go.activeInHierarchy || OnBoard(go.transform)) continue;
				StringBuilder shown = new StringBuilder();
				if (go.GetComponent<MessageWindow>() != null) shown.Append(" [window]");
				BoxCollider collider = go.GetComponent<BoxCollider>();
				if (collider != null && collider.enabled) shown.Append(" [button]");
				UILabel label = go.GetComponent<UILabel>();
				if (Seen(label) && !string.IsNullOrEmpty(label.text)) shown.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
				UIInput input = go.GetComponent<UIInput>();
				if (input != null) shown.Append(" [input \"" + input.value + "\"]");
				UISprite sprite = go.GetComponent<UISprite>();
				if (Seen(sprite) && !string.IsNullOrEmpty(sprite.spriteName)) shown.Append(" (" + sprite.spriteName + ")");
				Cross.Android.Ad.AdController ad = go.GetComponent<Cross.Android.Ad.AdController>();
				if (ad != null && ad.asked.Count > 0) shown.Append(" [ad " + ad.asked[ad.asked.Count - 1] + "]");
				if (shown.Length > 0) output.WriteLine(PathOf(go.transform) + shown);
			}
			BlockManager board = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));
			if (board != null && board.blocks != null)
			{
				for (int y = 0; y < board.blockTotalY; y++)
				{
					StringBuilder row = new StringBuilder("row " + y + ":");
					for (int x = 0; x < board.blockTotalX; x++) row.Append(" " + board.blocks[y, x].type + ":" + board.blocks[y, x].blockColor);
					output.WriteLine(row);
				}
			}
		}

		/// <summary>A widget drawn: enabled and not fully transparent.</summary>
		static bool Seen(UIWidget widget)
		{
			return widget != null && widget.enabled && widget.alpha > 0;
		}

		/// <summary>A block or one of its parts: the board rows show them.</summary>
		static bool OnBoard(Transform transform)
		{
			return transform != null && (transform.GetComponent<Block>() != null || OnBoard(transform.parent));
		}

		static string PathOf(Transform transform)
		{
			return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
		}
	}
}
