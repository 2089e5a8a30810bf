using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// What a scene builder uses to make objects, windows and buttons, as the Unity editor would.
	/// </summary>
	static class Build
	{
		public static GameObject Obj(string name, GameObject parent, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		public static T Add<T>(string name, Component parent, bool active = true) where T : Component
		{
			return Add<T>(name, parent.gameObject, active);
		}

		/// <summary>A tappable object (a BoxCollider) whose TouchMessage sends each method to the
		/// target; "Method:param" passes a parameter.</summary>
		public static TouchMessage Button(string name, GameObject parent, GameObject target, params string[] methods)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<BoxCollider>();
			TouchMessage touch = go.AddComponent<TouchMessage>();
			foreach (string method in methods)
			{
				string[] parts = method.Split(':');
				touch.sendObjects.Add(new TouchMessage.SendObject { sendObject = target, methodName = parts[0], stringParam = parts.Length > 1 ? parts[1] : string.Empty });
			}
			return touch;
		}

		public static TouchMessage Button(string name, Component parent, GameObject target, params string[] methods)
		{
			return Button(name, parent.gameObject, target, methods);
		}

		/// <summary>A closed window; with close, an OK button that closes it.</summary>
		public static T Window<T>(string name, GameObject parent, bool close = true) where T : MessageWindow
		{
			T window = Add<T>(name, parent, false);
			if (close) Button("OK", window, window.gameObject, "Close");
			return window;
		}

		public static MessageWindow Window(string name, GameObject parent, bool close = true)
		{
			return Window<MessageWindow>(name, parent, close);
		}

		/// <summary>Puts the blank objects of the named fields (widgets, GameObjects) under parent, where
		/// the screen shows them, instead of under their owner.</summary>
		public static void Place(Component owner, Component parent, params string[] fields)
		{
			foreach (string field in fields)
			{
				FieldInfo f = owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				GameObject go = Obj(field, parent.gameObject);
				f.SetValue(owner, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
			}
		}

		/// <summary>Sets a private [SerializeField], as the inspector does.</summary>
		public static void Wire(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
		}

		public static CallMethod Call(Component target, string method, string param = "")
		{
			return new CallMethod(target.gameObject, method, param);
		}
	}
}
