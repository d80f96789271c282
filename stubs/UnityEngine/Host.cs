// Stand-in for the Unity engine: the frame loop, time, input, logs, PlayerPrefs and the host's part.
//
// The host's part (what the engine and a scene would do; used by example/ and tests/):
//   new GameObject(name), AddComponent<T>(), public fields set directly, SetActive(false) first
//     where Awake/OnEnable need those fields (they then run on activation).
//   Host.Frame(dt)           one frame of dt seconds (default 1/60), in Unity's order.
//   Host.Run(seconds, dt)    frames until that much time has passed.
//   Host.SetAxis(name, v), Host.Press(button), Host.Release(button), Host.PressKey(key),
//     Host.ReleaseKey(key)  input for the next frames; down/up flags last one frame.
//   Host.IncludeShader(name) a shader the build holds, for Shader.Find.
//   AudioClip.Create(name, samples, channels, frequency, stream) a clip of a given length.
//   Host.Log                 what Debug.Log, LogError, Application.OpenURL and Quit printed.
//   Host.Reset()             start afresh: no objects, time 0, no input, empty PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		internal static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static float fixedTime;
		internal static int frameCount;

		public static readonly List<string> Log = new List<string>();

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			shaders.Clear();
			Log.Clear();
			Input.Clear();
			Physics.Clear();
			Time.time = fixedTime = 0;
			frameCount = 0;
			PlayerPrefs.prefs = new Dictionary<string, object>();
			SceneManager.Clear();
			Screen.width = 1920;
			Screen.height = 1080;
		}

		public static void IncludeShader(string name) { shaders[name] = new Shader { name = name }; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Press(string button) { Input.Set(Input.buttons, button, true); }
		public static void Release(string button) { Input.Set(Input.buttons, button, false); }
		public static void PressKey(KeyCode key) { Input.Set(Input.keys, key.ToString(), true); }
		public static void ReleaseKey(KeyCode key) { Input.Set(Input.keys, key.ToString(), false); }

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
		}

		/// <summary>One frame: Start, fixed steps with physics, Update, invokes and coroutines,
		/// LateUpdate, OnRenderImage on enabled cameras, OnGUI; then input's down/up flags clear.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			SceneManager.LoadPending();
			frameCount++;
			Time.time += dt;
			Time.deltaTime = Time.unscaledDeltaTime = dt;
			foreach (MonoBehaviour m in Behaviours(false))
				if (!m.started && m.isActiveAndEnabled)
				{
					m.started = true;
					Call(m, "Start");
				}
			for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			Each("Update");
			AI.NavMeshAgent.StepAll(dt);
			foreach (var i in invokes.Where(i => i.Key <= Time.time + 1e-5f).ToArray())
			{
				invokes.Remove(i);
				i.Value();
			}
			foreach (Coroutine c in routines.ToArray())
				if (routines.Contains(c) && c.frame < frameCount && Ready(c) && !Step(c))
					routines.Remove(c);
			Each("LateUpdate");
			Graphics.LastBlit = null;
			foreach (Camera cam in Active<Camera>())
				if (cam.isActiveAndEnabled)
					foreach (MonoBehaviour m in cam.gameObject.components.OfType<MonoBehaviour>().ToArray())
						if (m.started && m.isActiveAndEnabled) Call(m, "OnRenderImage", null, null);
			GUI.Labels.Clear();
			// OnGUI runs once per frame here, where Unity can call it several times a frame, once
			// per GUI event; GUI.Labels is cleared just before, so it holds this one pass only.
			Each("OnGUI");
			Input.EndFrame();
		}

		/// <summary>The components of type T on active objects, as they are now.</summary>
		internal static T[] Active<T>() where T : Component
		{
			return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool started)
		{
			return Active<MonoBehaviour>().Where(m => !started || m.started);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour m in Behaviours(true))
				if (m.isActiveAndEnabled && !m.destroyed) Call(m, message);
		}

		static MethodInfo Find(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 2);
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message on one behaviour; a method with no parameter ignores the values.</summary>
		internal static bool Call(MonoBehaviour m, string name, params object[] args)
		{
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null) return false;
			int n = mi.GetParameters().Length;
			try
			{
				mi.Invoke(m, args.Take(n).Concat(Enumerable.Repeat<object>(null, n)).Take(n).ToArray());
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
				received |= Call(m, name, value);
			return received;
		}

		internal static void StopRoutines(GameObject go)
		{
			routines.RemoveAll(c => c.owner.gameObject == go);
		}

		internal static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			c.wait = c.routine.Current;
			c.frame = frameCount;
			if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
			if (c.wait is WaitForSecondsRealtime) c.until = Time.time + ((WaitForSecondsRealtime)c.wait).seconds;
			return true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds || c.wait is WaitForSecondsRealtime) return Time.time >= c.until - 1e-5f;
			if (c.wait is WaitWhile) return !((WaitWhile)c.wait).predicate();
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public class WaitWhile
	{
		internal Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
	}

	public class AsyncOperation
	{
		volatile bool done;
		public bool isDone { get { return done; } internal set { done = value; } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 seconds with no setter, unlike Unity, where fixedDeltaTime starts at 0.02
		/// but can be set; Frame's fixed-step loop always uses this value.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode { None, Space, E, L, Z, UpArrow, DownArrow }

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> buttons = new HashSet<string>(), keys = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

		internal static void Set(HashSet<string> held, string name, bool on)
		{
			string id = (held == keys ? "key:" : "button:") + name;
			if (on && held.Add(name)) down.Add(id);
			if (!on && held.Remove(name)) up.Add(id);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() { axes.Clear(); buttons.Clear(); keys.Clear(); EndFrame(); }

		/// <summary>
		/// Returns the value Host.SetAxis stored, with no smoothing, and 0 for a name never set,
		/// unlike Unity, which smooths keyboard axes and throws for an axis its input settings
		/// don't define.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		/// <summary>
		/// Same as GetAxis here; in Unity GetAxisRaw skips the smoothing that GetAxis applies.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		/// <summary>
		/// A button never pressed gives false, where Unity throws for a button name its input
		/// settings don't define.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains("button:" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains("button:" + buttonName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + key); }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields that Host.Reset puts back to 1920 by 1080, unlike Unity's
		/// read-only properties that report the real window size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Debug
	{
		public static void Log(object message) { Print(message.ToString()); }
		public static void LogError(object message) { Print("Error: " + message); }
		internal static void Print(string line)
		{
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Only logs the URL, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Print("OpenURL: " + url); }
		public static void Quit()
		{
			PlayerPrefs.Save();
			Debug.Print("Application.Quit");
		}
	}

	/// <summary>Held in memory; Save() and Application.Quit write PlayerPrefs.txt in the working directory, read by the next run.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> loaded;

		internal static Dictionary<string, object> prefs
		{
			get
			{
				if (loaded == null)
				{
					loaded = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (string[] p in File.ReadAllLines(FileName).Select(l => l.Split(new[] { '\t' }, 3)))
							loaded[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
				}
				return loaded;
			}
			set { loaded = value; }
		}

		static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void Save()
		{
			File.WriteAllLines(FileName, prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
				+ (p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value)));
		}
	}
}
