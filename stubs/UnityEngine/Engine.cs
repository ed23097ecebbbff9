// Stand-in for the Unity engine's player loop and its services (coroutines and their waits, Time, Input,
// Debug, Application, Resources): a plain replacement. The host calls Engine.RunFrame once a frame:
// Start where due, Update of every active enabled behaviour, the coroutines that are due, then the
// end-of-frame waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool endOfFrame = true;

		public static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			endOfFrame = false;
			behaviours.RemoveAll(b => b.destroyed);
			foreach (var b in behaviours.ToArray())
			{
				if (b.wasEnabled && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (var b in behaviours.ToArray())
			{
				if (b.wasEnabled && b.started) Send(b, "Update");
			}
			foreach (var c in coroutines.ToArray())
			{
				if (!c.endOfFrame && c.frame <= Time.frameCount && Time.time >= c.resumeAt) Step(c);
			}
			endOfFrame = true;
			foreach (var c in coroutines.ToArray())
			{
				if (c.endOfFrame && c.frame <= Time.frameCount) Step(c);
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Sends a message, such as OnApplicationFocus, to every active and enabled behaviour.
		/// </summary>
		public static void SendToAll(string message, object value)
		{
			foreach (var b in behaviours.ToArray())
			{
				if (b.wasEnabled) Send(b, message, value);
			}
		}

		/// <summary>
		/// The active and enabled behaviours of a type, for the host's input (drags).
		/// </summary>
		public static List<T> FindActive<T>() where T : class
		{
			var found = new List<T>();
			foreach (var b in behaviours)
			{
				if (b.wasEnabled && b is T) found.Add(b as T);
			}
			return found;
		}

		internal static void Register(MonoBehaviour b)
		{
			behaviours.Add(b);
		}

		internal static void Refresh(GameObject root)
		{
			var found = new List<MonoBehaviour>();
			Collect(root.transform, found);
			foreach (var b in found) Refresh(b);
		}

		static void Collect(Transform t, List<MonoBehaviour> found)
		{
			foreach (var c in t.gameObject.components)
			{
				if (c is MonoBehaviour) found.Add((MonoBehaviour)c);
			}
			foreach (var child in t.children) Collect(child, found);
		}

		/// <summary>
		/// Sends OnEnable or OnDisable when a behaviour starts or stops being active and enabled; the
		/// coroutines of a deactivated or destroyed object stop.
		/// </summary>
		internal static void Refresh(MonoBehaviour b)
		{
			bool active = !b.destroyed && b.gameObject != null && b.gameObject.activeInHierarchy;
			bool now = active && b.enabled;
			if (now != b.wasEnabled)
			{
				b.wasEnabled = now;
				Send(b, now ? "OnEnable" : "OnDisable");
			}
			if (!active) StopCoroutines(b, null);
		}

		/// <summary>
		/// Calls a method by name, private or inherited, as the engine's messages do. An exception is
		/// printed and the loop goes on.
		/// </summary>
		internal static object Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo method = Find(b.GetType(), name, args.Length);
			if (method == null) return null;
			try
			{
				return method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) return method;
			for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount) method = m;
				}
			}
			methods[key] = method;
			return method;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine " + (methodName ?? "") + " not started: " + owner.name + " is inactive");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.owner == owner && (methodName == null || c.methodName == methodName))
				{
					c.stopped = true;
					coroutines.Remove(c);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield. null or a number waits a frame, WaitForSeconds waits
		/// scaled time, WaitForEndOfFrame waits for the end of this frame (of the next one when this
		/// frame's end has come).
		/// </summary>
		static void Step(Coroutine c)
		{
			if (c.stopped) return;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
				more = false;
			}
			if (c.stopped) return;
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			object wait = c.routine.Current;
			c.endOfFrame = wait is WaitForEndOfFrame;
			c.frame = c.endOfFrame && !endOfFrame ? Time.frameCount : Time.frameCount + 1;
			WaitForSeconds seconds = wait as WaitForSeconds;
			c.resumeAt = seconds != null ? Time.time + seconds.seconds : 0;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool stopped;
		internal bool endOfFrame;
		internal int frame;
		internal double resumeAt;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		static double scaledTime, realTime;

		/// <summary>
		/// The frame's time in seconds, scaled by timeScale; 0 stops the game's clock.
		/// </summary>
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static float time { get { return (float)scaledTime; } }
		public static float unscaledTime { get { return (float)realTime; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			realTime += step;
			scaledTime += deltaTime;
		}
	}

	public enum KeyCode
	{
		None, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();

		/// <summary>
		/// True during the frame after the host released the key.
		/// </summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			pending.Add(key);
		}

		internal static void BeginFrame()
		{
			released.UnionWith(pending);
			pending.Clear();
		}

		internal static void EndFrame()
		{
			released.Clear();
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Raised by Quit; the host ends its loop on it.
		/// </summary>
		public static event Action quitting;

		public static void Quit()
		{
			if (quitting != null) quitting();
		}
	}

	/// <summary>
	/// Loads the game's shipped Resources/&lt;name&gt;.json with Json.NET; an abstract member is read as the
	/// type its "$type" names.
	/// </summary>
	public static class Resources
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			TypeNameHandling = TypeNameHandling.Auto,
			SerializationBinder = new TypeNameBinder(),
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			Converters = { new StringEnumConverter() }
		};

		public static T Load<T>(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file), settings) : default(T);
		}

		sealed class TypeNameBinder : DefaultSerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type type = assembly.GetType(typeName);
					if (type != null) return type;
				}
				return base.BindToType(assemblyName, typeName);
			}
		}
	}
}
