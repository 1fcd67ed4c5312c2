// Stand-in for the engine's player loop: the host (example, tests) drives frames through Engine.
// Also Time, the coroutine scheduler and its yield types, and Application (levels, OpenURL).
//
// Host API (static class Engine):
//   Reset()                 destroy every object; clear coroutines, invokes, pending level loads, input, GUI
//                           clicks, Social/OpenURL records and Exceptions; time 0, timeScale 1 (PlayerPrefs kept).
//   Step(dt = 1/30)         one frame: pending level loads advance; Start (components not yet started);
//                           Update; coroutines resumed; Invokes due; animations advance; LateUpdate;
//                           Rigidbody motion; OnGUI; one-frame input cleared; Destroy()ed objects removed.
//   Run(seconds, dt)        Step(dt) until that much frame (unscaled) time has passed.
//   RegisterLevel(name, build)  Application.LoadLevelAsync/LoadLevel(name) runs build.
//   Build(build)            runs build with Awake deferred until it returns (as a level load does, so
//                           fields set after AddComponent are in place when Awake runs).
//   SendMessage(go, name, arg)  sends an engine message the host simulates (OnTriggerEnter, animation events).
//   Exceptions              exceptions thrown by scripts (logged through Debug.LogError, as the engine does).
// Awake runs when a component is added (also on an inactive object — simplification), Start before its first
// Update. Objects whose own `active` flag is false, and disabled behaviours, get no messages. Coroutines end
// when their component is destroyed or its object is switched off; they keep running while it is disabled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static int building;
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal class Invocation { public MonoBehaviour target; public string method; public double at; }

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.DestroyImmediate(go);
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); loads.Clear(); pendingAwake.Clear();
			Exceptions.Clear(); Social.reportedScores.Clear(); Application.lastOpenedURL = null;
			building = 0;
			Input.Clear(); GUI.clicks.Clear();
			Time.timeD = 0; Time.deltaTime = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0; Time.timeScale = 1;
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (double t = 0; t < seconds - 1e-6; t += dt) Step(dt);
		}

		public static void Step(float dt = 1f / 30f)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.timeD += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			foreach (AsyncOperation op in loads.ToArray()) op.Tick();
			Each(mb => { if (!mb.started) { mb.started = true; Call(mb, "Start"); } });
			Each(mb => { if (mb.started) Call(mb, "Update"); });
			ResumeCoroutines();
			foreach (Invocation i in invokes.ToArray())
				if (i.at <= Time.timeD + 1e-6) { invokes.Remove(i); if (!i.target.destroyed) Call(i.target, i.method); }
			ForActive<Animation>(a => { if (a.enabled) a.Advance(Time.deltaTime); });
			Each(mb => { if (mb.started) Call(mb, "LateUpdate"); });
			ForActive<Rigidbody>(r => r.Move(Time.deltaTime));
			Each(mb => { if (mb.started) Call(mb, "OnGUI"); });
			Input.EndFrame(); GUI.clicks.Clear();
			foreach (Object o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
			pendingDestroy.Clear();
		}

		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			MonoBehaviour[] todo = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in todo) if (!mb.destroyed) Call(mb, "Awake");
		}

		public static void SendMessage(GameObject go, string message, object arg = null) { go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver); }

		internal static void Awake(MonoBehaviour mb) { if (building > 0) pendingAwake.Add(mb); else Call(mb, "Awake"); }

		static void ForActive<T>(Action<T> act) where T : Component
		{
			foreach (GameObject go in objects.ToArray())
				if (go.active && !go.destroyed)
					foreach (Component c in go.components.ToArray()) if (c is T t && !c.destroyed) act(t);
		}
		static void Each(Action<MonoBehaviour> act) { ForActive<MonoBehaviour>(mb => { if (mb.enabled) act(mb); }); }

		// ---- messages by reflection ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[(type, name, argc)] = m;
		}
		internal static bool Call(Component c, string name) { return Call(c, name, null, false, out _); }
		/// <summary>Calls c's method of that name (one taking the argument preferred when withArg); a returned
		/// IEnumerator is started as a coroutine. False when c has no such method.</summary>
		internal static bool Call(Component c, string name, object arg, bool withArg, out Coroutine co)
		{
			co = null;
			MethodInfo m = (withArg ? Method(c.GetType(), name, 1) : null) ?? Method(c.GetType(), name, 0);
			if (m == null) return false;
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return true; }
			catch (ArgumentException e) { Fail(e); return true; }
			if (r is IEnumerator ie && c is MonoBehaviour mb) co = mb.StartCoroutine(ie);
			return true;
		}
		internal static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				Type t = all.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			return null;
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			object y;
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
				y = co.routine.Current;
			}
			catch (Exception e) { Fail(e); Finish(co); return; }
			co.yieldFrame = Time.frameCount;
			if (y is IEnumerator nested) y = co.owner.StartCoroutine(nested);
			co.waitOn = y;
			if (y is WaitForSeconds w) co.resumeAt = Time.timeD + w.seconds;
			if (y is Coroutine child && !child.done) child.waiter = co;
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			Coroutine w = co.waiter;
			co.waiter = null;
			if (w != null && !w.done && w.waitOn == co && !w.owner.destroyed && w.yieldFrame < Time.frameCount) Advance(w);
		}
		internal static void EndCoroutines(GameObject go)
		{
			foreach (Coroutine co in coroutines) if (co.owner.go == go) co.done = true;
		}
		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if (Time.frameCount <= co.yieldFrame) continue;
				object w = co.waitOn;
				bool ready = w is WaitForSeconds ? Time.timeD + 1e-6 >= co.resumeAt
					: w is CustomYieldInstruction cy ? !cy.keepWaiting
					: !(w is Coroutine c) || c.done;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- levels ----
		internal static void LoadLevelNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) Object.DestroyImmediate(go);
			Application.loadedLevelName = name;
			Build(levels[name]);
		}
	}

	public static class Time
	{
		internal static double timeD;
		/// <summary>Scaled time since Reset (sum of dt * timeScale).</summary>
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; internal set; }
		/// <summary>Unscaled frame time since Reset (sum of the dt given to Engine.Step), not wall-clock time.</summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public class YieldInstruction { }
	/// <summary>A coroutine that yields one of these waits while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction : YieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitOn;
		internal int yieldFrame;
		internal double resumeAt;
		internal bool done;
		internal Coroutine waiter;
	}

	/// <summary>A level load in progress: progress rises over a few frames, then the level is swapped in.</summary>
	public class AsyncOperation : CustomYieldInstruction
	{
		const int Frames = 5;
		internal string level;
		int frames;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public override bool keepWaiting { get { return !isDone; } }
		internal void Tick()
		{
			if (++frames < Frames) { progress = (float)frames / Frames; return; }
			Engine.loads.Remove(this);
			Engine.LoadLevelNow(level);
			progress = 1; isDone = true;
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>The address last given to OpenURL (each call is also logged as "OpenURL: address").</summary>
		public static string lastOpenedURL { get; set; }

		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL: " + url); }

		/// <summary>Loads a level registered with Engine.RegisterLevel: over a few frames progress rises, then
		/// every object is destroyed and the level's builder runs.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			if (!Engine.levels.ContainsKey(levelName)) { Debug.LogError("Level '" + levelName + "' couldn't be loaded"); return null; }
			var op = new AsyncOperation { level = levelName };
			Engine.loads.Add(op);
			return op;
		}
		public static void LoadLevel(string levelName)
		{
			if (!Engine.levels.ContainsKey(levelName)) { Debug.LogError("Level '" + levelName + "' couldn't be loaded"); return; }
			Engine.LoadLevelNow(levelName);
		}
	}
}
