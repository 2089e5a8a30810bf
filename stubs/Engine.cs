// The host's side of the Unity engine stand-in: scenes registered by name, the frame loop
// (Awake, Start, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame Destroy and scene loads),
// input for the next frame, NGUI taps, pause and quit. The example and the tests drive the game
// through it, as Unity and the phone would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace StandIn
{
	public static class Engine
	{
		const float FrameLength = 1f / 60f;
		const float FixedStep = 0.02f;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Component> builtComponents = new List<Component>();
		static readonly List<CoroutineRun> coroutines = new List<CoroutineRun>();
		static readonly List<Action> taps = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		static bool building;
		static bool inFrame;
		static float fixedTime;

		sealed class CoroutineRun
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public object waitFor;
			public float waitUntil;
		}

		// ---- what the host calls ----

		/// <summary>The builder creates the scene's objects; it runs each time the scene loads.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		/// <summary>What Resources.Load answers for that path.</summary>
		public static void RegisterResource(string path, Object resource)
		{
			Resources.registered[path] = resource;
		}

		/// <summary>Seeds UnityEngine.Random.</summary>
		public static void Seed(int seed)
		{
			Random.generator = new System.Random(seed);
		}

		/// <summary>Destroys every object and forgets scenes, resources, input and time scale: a fresh
		/// engine for the next test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Remove(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			taps.Clear();
			scenes.Clear();
			Resources.registered.Clear();
			pendingLevel = null;
			Application.loadedLevelName = string.Empty;
			Time.timeScale = 1f;
			Handheld.activityIndicator = false;
			SetTouches();
			ClearButtons();
		}

		/// <summary>Loads the scene now (the start, or a jump by the host).</summary>
		public static void Load(string scene)
		{
			pendingLevel = scene;
			LoadPending();
		}

		public static string Scene
		{
			get { return Application.loadedLevelName; }
		}

		/// <summary>Runs frames of 1/60 s.</summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Runs frames until the condition holds or the frames run out; true if it held.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		/// <summary>The mouse for the next frame: where it is, and whether button 0 goes down or up.</summary>
		public static void SetMouse(Vector3 position, bool down, bool up)
		{
			Input.mousePosition = position;
			Input.buttonDown = down;
			Input.buttonUp = up;
		}

		/// <summary>The touches for the next frame.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touches = touches;
		}

		/// <summary>An NGUI tap on an object in the next frame: OnPress(true), OnPress(false),
		/// OnClick. Only an active object with an enabled BoxCollider takes it; false when it does
		/// not.</summary>
		public static bool Tap(GameObject target)
		{
			if (!Touchable(target)) return false;
			taps.Add(() =>
			{
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			});
			return true;
		}

		/// <summary>An NGUI press (true) or release (false) in the next frame, on an object with an
		/// enabled BoxCollider.</summary>
		public static bool Press(GameObject target, bool pressed)
		{
			if (!Touchable(target)) return false;
			taps.Add(() => target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver));
			return true;
		}

		static bool Touchable(GameObject target)
		{
			BoxCollider collider = target == null ? null : target.GetComponent<BoxCollider>();
			return collider != null && collider.enabled && target.activeInHierarchy;
		}

		/// <summary>Whether the device's activity indicator is showing.</summary>
		public static bool ActivityIndicator
		{
			get { return Handheld.activityIndicator; }
		}

		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
		}

		// ---- the frame ----

		static void Step()
		{
			inFrame = true;
			Time.frameStep = FrameLength;
			Time.scaledTime += Time.deltaTime;
			fixedTime += Time.deltaTime;
			foreach (Action tap in taps.ToArray()) tap();
			taps.Clear();
			foreach (Behaviour b in Running())
			{
				if (b.started || !Live(b)) continue;
				b.started = true;
				Call(b, "Start", null);
			}
			for (; fixedTime >= FixedStep; fixedTime -= FixedStep) Send("FixedUpdate");
			Send("Update");
			StepCoroutines();
			Send("LateUpdate");
			inFrame = false;
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject go) Remove(go);
				else
				{
					Component c = (Component)o;
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			LoadPending();
			SetTouches();
			ClearButtons();
		}

		static void ClearButtons()
		{
			Input.buttonDown = false;
			Input.buttonUp = false;
		}

		/// <summary>Enabled behaviours of active objects, in creation order.</summary>
		static List<Behaviour> Running()
		{
			List<Behaviour> running = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour b && b.enabled) running.Add(b);
			}
			return running;
		}

		/// <summary>A frame's message to every started, enabled behaviour of an active object.</summary>
		static void Send(string message)
		{
			foreach (Behaviour b in Running())
				if (b.started && Live(b)) Call(b, message, null);
		}

		static bool Live(Behaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Broadcast(string message, object value)
		{
			foreach (GameObject go in objects.ToArray())
				go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		/// <summary>A new component: awake now when its object is active, unless a scene is being
		/// built (then after the builder returns).</summary>
		internal static void Added(Component c)
		{
			if (building) builtComponents.Add(c);
			else if (c.gameObject.activeInHierarchy) Awake(c);
		}

		/// <summary>An object became active: its components that never woke wake now.</summary>
		internal static void AwakeSubtree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) AwakeSubtree(child.gameObject);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake", null);
		}

		// ---- scenes ----

		internal static void RequestLevel(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.Log("Level '" + name + "' couldn't be loaded: no scene of that name is registered");
				return;
			}
			// The first load asked in a frame stands.
			if (pendingLevel == null) pendingLevel = name;
			if (!inFrame) LoadPending();
		}

		/// <summary>Destroys what DontDestroyOnLoad did not keep, runs the scene's builder, gives the
		/// new objects their blank placeholders, then wakes them.</summary>
		static void LoadPending()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) Remove(go);
			Application.loadedLevelName = name;
			building = true;
			try
			{
				scenes[name]();
				for (int i = 0; i < builtComponents.Count; i++) Serializer.FillPlaceholders(builtComponents[i]);
			}
			finally
			{
				building = false;
			}
			Component[] built = builtComponents.ToArray();
			builtComponents.Clear();
			foreach (Component c in built)
				if (c.gameObject.activeInHierarchy) Awake(c);
		}

		// ---- messages ----

		/// <summary>Calls the named method, looked up from the most derived class up at any access
		/// level, with the value when it takes one parameter; false when there is none.</summary>
		internal static bool Call(Component target, string name, object value)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null) return false;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		// ---- coroutines ----

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			CoroutineRun run = new CoroutineRun { owner = owner, routine = routine };
			coroutines.Add(run);
			Advance(run);
		}

		static void Advance(CoroutineRun run)
		{
			if (!run.routine.MoveNext())
			{
				coroutines.Remove(run);
				return;
			}
			run.waitFor = run.routine.Current;
			if (run.waitFor is WaitForSeconds wait) run.waitUntil = Time.scaledTime + wait.seconds;
		}

		static void StepCoroutines()
		{
			foreach (CoroutineRun run in coroutines.ToArray())
			{
				if (run.owner.destroyed || !run.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(run);
					continue;
				}
				bool ready = run.waitFor is WaitForSeconds ? Time.scaledTime >= run.waitUntil
					: run.waitFor is WWW www ? www.isDone
					: true;
				if (ready) Advance(run);
			}
		}
	}
}
