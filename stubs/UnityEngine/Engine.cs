// Stand-in for the Unity player's frame loop. Engine is the one part of the engine stand-in that
// Unity does not have: the host (example/ or a test) builds a scene, then calls Step or Run, and
// builds the next scene when LevelLoaded tells it that a script loaded one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		class Invocation { public MonoBehaviour target; public string method; public double due; public float repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double wakeAt; public int frame; }

		const double Tolerance = 1e-4;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLevel;
		internal static double time;
		internal static int frame;

		/// <summary>Scene names in build order, for loads by index.</summary>
		public static string[] Scenes = new string[0];

		/// <summary>Raised at the end of the frame in which a script loaded a level, once the old
		/// scene's objects are gone.</summary>
		public static event Action<string> LevelLoaded;

		/// <summary>One frame of deltaTime unscaled seconds, in Unity's order.</summary>
		public static void Step(float deltaTime = 0.02f)
		{
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started && b.awoken && Runs(b)) { b.started = true; Call(b, "Start"); }
			}
			// FixedUpdate runs once per stepped frame here, and only while time is not stopped,
			// whereas Unity runs it zero or more times per frame on its fixed timestep.
			if (Time.timeScale > 0) Send("FixedUpdate");
			Physics.UpdateTriggers();
			Send("Update");
			RunInvokes();
			RunRoutines();
			foreach (Animator a in objects.ToList().SelectMany(g => g.components.OfType<Animator>()).ToList())
			{
				if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy)
				{
					a.Tick();
					// Each script on an animated object gets OnAnimatorIK once per frame with
					// layer index 0, whatever the layers' IK Pass settings; Unity calls it only
					// for layers with IK Pass turned on, once for each such layer.
					foreach (MonoBehaviour b in a.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (b.started && Runs(b)) Call(b, "OnAnimatorIK", 0);
				}
			}
			Send("LateUpdate");
			foreach (var d in destroys.Where(d => d.at <= time + Tolerance).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingLevel != null) LoadLevel();
			Input.EndFrame();
		}

		/// <summary>Steps frames until the given unscaled seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			int frames = (int)Math.Round(seconds / deltaTime);
			for (int i = 0; i < frames; i++) Step(deltaTime);
		}

		/// <summary>A new start: no objects, saved prefs, time, input or records.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			pendingLevel = null;
			LevelLoaded = null;
			time = 0;
			frame = 0;
			Time.timeScale = 1;
			Application.Reset();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Physics.Reset();
			AudioSource.PlayedAtPoint.Clear();
			AdmobAd.Instance().Calls.Clear();
			UnityEngine.Advertisements.Advertisement.Calls.Clear();
			Crosstales.RTVoice.Speaker.Spoken.Clear();
			RenderSettings.skybox = null;
		}

		static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && Runs(b)) Call(b, message);
		}

		/// <summary>A message to every script on the object, enabled or not, as Unity sends
		/// physics messages.</summary>
		internal static void SendMessage(GameObject g, string message, object argument)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && b.awoken) Call(b, message, argument);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static bool Has(MonoBehaviour b, string name) => Find(b.GetType(), name) != null;

		/// <summary>Calls a script's method by name, private ones too, passing the argument when the
		/// method takes one.</summary>
		internal static object Call(MonoBehaviour b, string name, object argument = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour b) || b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
			Notify(b);
		}

		/// <summary>OnEnable or OnDisable, once for each change of whether the script runs.</summary>
		static void Notify(MonoBehaviour b)
		{
			bool on = b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;
			if (on == b.notifiedOn) return;
			b.notifiedOn = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void ActiveChanged(GameObject g, bool wasActive)
		{
			bool now = g.activeInHierarchy;
			if (now == wasActive) return;
			foreach (GameObject o in g.Subtree().ToList())
			{
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (now != o.activeInHierarchy) break;
					if (!now) routines.RemoveAll(r => r.owner == (object)b);
					if (!b.awoken && now) Wake(b);
					else if (b.awoken) Notify(b);
				}
			}
		}

		internal static void EnabledChanged(Behaviour c)
		{
			if (c is MonoBehaviour b && b.awoken) Notify(b);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat) =>
			invokes.Add(new Invocation { target = b, method = method, due = time + delay, repeat = repeat });

		internal static void CancelInvoke(MonoBehaviour b, string method) =>
			invokes.RemoveAll(i => i.target == (object)b && (method == null || i.method == method));

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i) || i.due > time + Tolerance) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.due += i.repeat;
				else invokes.Remove(i);
				if (Has(i.target, i.method)) Call(i.target, i.method);
				else Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		internal static void StartCoroutine(MonoBehaviour b, IEnumerator body)
		{
			Routine r = new Routine { owner = b, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			// Only WaitForSeconds delays a routine; any other yielded value, a nested IEnumerator
			// included, resumes it on the next frame, while Unity runs a yielded IEnumerator as a
			// nested coroutine and waits for it to finish.
			r.wakeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r) || r.frame == frame || r.wakeAt > time + Tolerance) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else Advance(r);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj) destroys.Add((obj, delay > 0 ? time + delay : double.NegativeInfinity));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				if (c is MonoBehaviour b && b.awoken) Notify(b);
			}
			else if (obj is GameObject g)
			{
				g.transform.parent?.children.Remove(g.transform);
				foreach (GameObject o in g.Subtree().ToList())
				{
					foreach (Component part in o.components) part.destroyed = true;
					o.destroyed = true;
					objects.Remove(o);
				}
			}
			else obj.destroyed = true;
		}

		/// <summary>Copies a GameObject with its children and components. The copy's root is active,
		/// as a copy of a prefab asset is, and wakes at once.</summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy(((original as Component)?.gameObject ?? (GameObject)original), null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Unity keeps the original's own active flag, so copying an inactive scene object
			// gives an inactive copy there; here the copy's root is always active and wakes at
			// once.
			copy.active = true;
			ActiveChanged(copy, false);
			return original is Component ? copy.components.FirstOrDefault(c => c.GetType() == original.GetType()) : copy;
		}

		static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = false };
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component part = (Component)c.Copy();
				part.go = g;
				if (part is MonoBehaviour b) b.awoken = b.started = false;
				g.components.Add(part);
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform);
			// The root stays inactive until Instantiate has placed it.
			if (parent != null) g.active = source.activeSelf;
			return g;
		}

		static void LoadLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			Physics.Reset();
			Application.loadedLevelName = name;
			Debug.Log("Loaded level " + name);
			LevelLoaded?.Invoke(name);
		}
	}
}
