// Stand-in for the Unity engine's player loop (Awake, Start, FixedUpdate, Update, coroutines,
// Invoke, Destroy at the end of the frame, Instantiate of prefabs) and for its Time, Screen,
// Input, Application, Debug and Resources classes: plain C# written for this project's scripts.
// EngineHost at the bottom is the host's side of the stand-in, not engine API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Simulates frames over shared static lists of objects, root transforms, behaviours, pending
	/// Invoke calls, coroutines and queued destroys, which reset empties. Each step advances the
	/// frame count and the clock by one deltaTime. It gives Awake and Start to behaviours that can
	/// run, repeating for up to ten passes so that behaviours created during Start also start. It
	/// then sends FixedUpdate and Update, fires due invocations, resumes frame and time waits and
	/// then end-of-frame waits, and only after that destroys what was queued. Instantiate clones a
	/// hierarchy, redirects references inside it to the copy, and awakes the copy when it is
	/// active.
	/// </summary>
	internal static class PlayerLoop
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object waiting;
			public float resumeTime;
			public int startFrame;
		}

		internal static List<GameObject> sm_Objects = new List<GameObject>();
		internal static List<Transform> sm_Roots = new List<Transform>();
		internal static List<MonoBehaviour> sm_Behaviours = new List<MonoBehaviour>();
		internal static List<Invocation> sm_Invokes = new List<Invocation>();
		static List<Routine> sm_Routines = new List<Routine>();
		static List<Object> sm_ToDestroy = new List<Object>();
		static Dictionary<string, MethodInfo> sm_Methods = new Dictionary<string, MethodInfo>();
		internal static int sm_Frame;

		internal static void reset()
		{
			sm_Objects.Clear();
			sm_Roots.Clear();
			sm_Behaviours.Clear();
			sm_Invokes.Clear();
			sm_Routines.Clear();
			sm_ToDestroy.Clear();
			sm_Frame = 0;
			Time.time = 0;
		}

		static MethodInfo method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (!sm_Methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name)
						{
							found = m;
							break;
						}
					}
				}
				sm_Methods[key] = found;
			}
			return found;
		}

		/// <summary>
		/// Calls a message method if the behaviour has one; an exception is logged and the loop
		/// goes on, as in the engine.
		/// </summary>
		internal static bool send(MonoBehaviour behaviour, string name, params object[] args)
		{
			MethodInfo m = method(behaviour.GetType(), name);
			if (m == null)
			{
				return false;
			}
			try
			{
				object result = m.Invoke(behaviour, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator)
				{
					startCoroutine(behaviour, (IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static bool runs(MonoBehaviour b)
		{
			return b.alive && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void awake(MonoBehaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				send(b, "Awake");
			}
		}

		internal static void awakeHierarchy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour && c.alive)
				{
					awake((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf)
				{
					awakeHierarchy(child.gameObject);
				}
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			if (advance(r))
			{
				sm_Routines.Add(r);
			}
			return new Coroutine();
		}

		internal static void stopCoroutines(MonoBehaviour owner)
		{
			sm_Routines.RemoveAll(r => r.owner == owner);
		}

		/// <summary>
		/// Runs the routine to its next yield; false once it has ended or failed.
		/// </summary>
		static bool advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			r.waiting = r.body.Current;
			r.startFrame = sm_Frame;
			if (r.waiting is WaitForSeconds)
			{
				r.resumeTime = Time.time + ((WaitForSeconds)r.waiting).m_Seconds;
			}
			return true;
		}

		static void resumeRoutines(bool endOfFrame)
		{
			foreach (Routine r in sm_Routines.ToArray())
			{
				if (!sm_Routines.Contains(r))
				{
					continue;
				}
				if (!r.owner.alive || !r.owner.gameObject.activeInHierarchy)
				{
					sm_Routines.Remove(r);
					continue;
				}
				bool due;
				if (r.waiting is WaitForEndOfFrame)
				{
					due = endOfFrame;
				}
				else if (r.waiting is WaitForSeconds)
				{
					due = !endOfFrame && r.startFrame < sm_Frame && Time.time >= r.resumeTime - 1e-4f;
				}
				else
				{
					due = !endOfFrame && r.startFrame < sm_Frame;
				}
				if (due && !advance(r))
				{
					sm_Routines.Remove(r);
				}
			}
		}

		internal static void step()
		{
			sm_Frame++;
			Time.time += Time.deltaTime;

			for (int pass = 0; pass < 10; pass++)
			{
				bool startedAny = false;
				foreach (MonoBehaviour b in sm_Behaviours.ToArray())
				{
					if (!b.m_Started && runs(b))
					{
						awake(b);
						b.m_Started = true;
						startedAny = true;
						send(b, "Start");
					}
				}
				if (!startedAny)
				{
					break;
				}
			}
			// Unity may call FixedUpdate zero or several times in a frame to keep a fixed physics
			// rate; here it runs exactly once per frame, just before Update.
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour b in sm_Behaviours.ToArray())
				{
					if (b.m_Started && runs(b))
					{
						send(b, message);
					}
				}
			}
			foreach (Invocation call in sm_Invokes.ToArray())
			{
				if (call.time <= Time.time + 1e-4f)
				{
					sm_Invokes.Remove(call);
					if (call.owner.alive)
					{
						send(call.owner, call.method);
					}
				}
			}
			resumeRoutines(false);
			resumeRoutines(true);
			foreach (Object obj in sm_ToDestroy.ToArray())
			{
				destroyNow(obj);
			}
			sm_ToDestroy.Clear();
		}

		internal static void destroy(Object obj)
		{
			if (!(obj is null) && !sm_ToDestroy.Contains(obj))
			{
				sm_ToDestroy.Add(obj);
			}
		}

		static void destroyNow(Object obj)
		{
			obj.m_Destroyed = true;
			GameObject go = obj as GameObject;
			if (!(go is null))
			{
				foreach (Transform child in go.transform)
				{
					destroyNow(child.gameObject);
				}
				go.transform.SetParent(null);
				sm_Roots.Remove(go.transform);
				sm_Objects.Remove(go);
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
				sm_Behaviours.RemoveAll(b => b.gameObject == go);
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				c.gameObject.m_Components.Remove(c);
				sm_Behaviours.Remove(c as MonoBehaviour);
			}
		}

		internal static void holdAsAsset(GameObject go)
		{
			go.m_IsAsset = true;
			sm_Objects.Remove(go);
			sm_Roots.Remove(go.transform);
			sm_Behaviours.RemoveAll(b => b.gameObject == go);
			foreach (Transform child in go.transform.m_Children)
			{
				holdAsAsset(child.gameObject);
			}
		}

		/// <summary>
		/// Copies the original's whole object, children included, into the scene: the serialized
		/// fields of each component, the pose, and references inside the copy pointed at the copy.
		/// </summary>
		internal static T instantiate<T>(T original) where T : Object
		{
			GameObject source = original is Component ? ((Component)(Object)original).gameObject : original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = cloneHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					copyFields(pair.Key, pair.Value, map);
				}
			}
			if (copy.activeInHierarchy)
			{
				awakeHierarchy(copy);
			}
			return (T)map[original];
		}

		static GameObject cloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform)
				{
					if (c is RectTransform)
					{
						copy.AddComponent(typeof(RectTransform));
					}
					copy.transform.copyPose((Transform)c);
					map[c] = copy.transform;
				}
				else
				{
					map[c] = copy.attach(c.GetType());
				}
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject childCopy = cloneHierarchy(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform);
			}
			return copy;
		}

		static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || (engineType && t.Assembly == typeof(Object).Assembly);
					if (serialized && !f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						f.SetValue(to, copyValue(f.GetValue(from), map));
					}
				}
			}
		}

		static object copyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!(obj is null) && map.ContainsKey(obj))
			{
				return map[obj];
			}
			if (value is Material)
			{
				return ((Material)value).copy();
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(copyValue(item, map));
				}
				return list;
			}
			return value;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 in this stub, whereas Unity's deltaTime is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// The folder named by the environment variable PERSISTENT_DATA_PATH, or
		/// ~/.local/share/table-game without it; created when missing.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				// Unity builds this path from the platform, company and product name and reads no
				// environment variable.
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (String.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "table-game");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Always LinuxPlayer here, whereas Unity reports the platform the player is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		public static void LogException(Exception exception)
		{
			EngineHost.exceptions.Add(exception);
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, List<Object>> sm_Assets = new Dictionary<string, List<Object>>();

		/// <summary>
		/// Finds only assets registered through EngineHost.RegisterResources under exactly this
		/// path, whereas Unity loads from the project's Resources folders.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			if (sm_Assets.ContainsKey(path))
			{
				foreach (Object asset in sm_Assets[path])
				{
					if (asset is T)
					{
						found.Add((T)asset);
					}
				}
			}
			return found.ToArray();
		}
	}

	/// <summary>
	/// The host's side of the stand-in (what the engine's own player and editor do): frames,
	/// messages from input, prefabs and assets.
	/// </summary>
	public static class EngineHost
	{
		public static List<Exception> exceptions = new List<Exception>();

		public static void Step() { PlayerLoop.step(); }

		/// <summary>
		/// Runs frames for a span of game time; paced, each frame waits for its share of real time.
		/// </summary>
		public static void Run(float seconds, bool paced = false)
		{
			DateTime start = DateTime.Now;
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 1; i <= frames; i++)
			{
				PlayerLoop.step();
				if (paced)
				{
					TimeSpan ahead = start.AddSeconds(i * Time.deltaTime) - DateTime.Now;
					if (ahead > TimeSpan.Zero)
					{
						Thread.Sleep(ahead);
					}
				}
			}
		}

		/// <summary>
		/// Sends a message such as OnMouseDown to every behaviour on one object.
		/// </summary>
		public static void Send(GameObject target, string message)
		{
			foreach (Component c in target.m_Components.ToArray())
			{
				if (c is MonoBehaviour && c.alive)
				{
					PlayerLoop.send((MonoBehaviour)c, message);
				}
			}
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in PlayerLoop.sm_Behaviours.ToArray())
			{
				if (b.alive && b.gameObject.activeInHierarchy)
				{
					PlayerLoop.send(b, "OnApplicationPause", paused);
				}
			}
		}

		public static void HoldAsPrefab(GameObject prefab) { PlayerLoop.holdAsAsset(prefab); }

		public static void RegisterResources(string path, params Object[] assets)
		{
			if (!Resources.sm_Assets.ContainsKey(path))
			{
				Resources.sm_Assets[path] = new List<Object>();
			}
			Resources.sm_Assets[path].AddRange(assets);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

		/// <summary>
		/// Empties the scene and the clock, for a new table in the same process.
		/// </summary>
		public static void Reset()
		{
			PlayerLoop.reset();
			Resources.sm_Assets.Clear();
			exceptions.Clear();
			SetScreen(1920, 1080);
		}
	}
}
