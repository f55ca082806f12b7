// The engine stand-in's runtime: the live objects, the frame loop (Start, FixedUpdate, Update, Invoke,
// coroutines, LateUpdate, OnGUI), messages by name, destruction at the end of the frame, scene loads
// through the host's scene table, and the log. The host drives it with RunFrame().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SceneNotFoundException : Exception
	{
		public SceneNotFoundException(string scene) : base("scene '" + scene + "' is not in the host's scene table yet") { }
	}

	public static class Engine
	{
		/// <summary>
		/// Every frame advances the clocks by this fixed 1/60 s, where Unity's frame time follows
		/// the real length of each frame.
		/// </summary>
		public const float Step = 1f / 60f;
		internal static readonly object NoArg = new object();
		internal const SendMessageOptions DefaultOptions = (SendMessageOptions)(-1);

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Action> nextFrame = new List<Action>();
		static string pendingLevel;
		static float fixedAccumulator;

		/// <summary>The host's scene table: a builder for each scene name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Every line written through Debug, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Called once a frame after OnGUI (stand-ins clear their per-frame input here).</summary>
		public static event Action FrameEnded;

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }
		public static IEnumerable<GameObject> Roots() { return LiveObjects().Where(g => g.transform.parent == null); }

		public static void WriteLog(string line, bool error)
		{
			Log.Add(line);
			if (error) Console.Error.WriteLine(line); else Console.Out.WriteLine(line);
		}

		/// <summary>Runs an action at the start of the next frame (how the Java side answers).</summary>
		public static void NextFrame(Action a) { lock (nextFrame) nextFrame.Add(a); }

		/// <summary>Clears every object, queue, clock and setting between tests.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); timedDestroys.Clear(); pendingDestroys.Clear();
			lock (nextFrame) nextFrame.Clear();
			pendingLevel = null; fixedAccumulator = 0; QuitRequested = false;
			Log.Clear();
			Time.Reset();
			Input.Reset();
			Application.loadedLevelName = "";
			PlayerPrefs.Reload();
		}

		// ---- types and reflection ----

		public static Type FindType(string name) { return FindType(name, true); }
		public static Type FindType(string name, bool required)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null) return t;
			}
			if (required) throw new ArgumentException("no type named " + name);
			return null;
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		// The most derived methods of that name, private ones too.
		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				if (ms.Length > 0) { found = ms; break; }
			}
			methodCache[key] = found;
			return found;
		}

		internal static bool HasMethod(object target, string name) { return Methods(target.GetType(), name).Length > 0; }

		internal static object ConvertArg(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			if (to.IsEnum) return Enum.ToObject(to, Convert.ToInt64(value));
			if (value is Enum) return Convert.ChangeType(Convert.ToInt64(value), to);
			return Convert.ChangeType(value, to);
		}

		/// <summary>Calls a message method by name with 0 or 1 argument; returns its result.</summary>
		internal static object CallMethod(object target, string name, object arg)
		{
			MethodInfo[] ms = Methods(target.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = arg != NoArg ? (ms.FirstOrDefault(x => x.GetParameters().Length == 1) ?? ms[0]) : (ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms[0]);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg == NoArg ? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) : ConvertArg(arg, ps[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static void Message(MonoBehaviour b, string name)
		{
			if (b.destroyed) return;
			MethodInfo[] ms = Methods(b.GetType(), name);
			if (ms.Length == 0) return;
			object r = CallMethod(b, name, NoArg);
			// Any message returning an IEnumerator is started as a coroutine here, where Unity
			// does so only for some messages such as Start, and not for Awake or Update.
			if (r is System.Collections.IEnumerator) b.StartCoroutine((System.Collections.IEnumerator)r);
		}

		internal static bool Deliver(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || Methods(b.GetType(), name).Length == 0) continue;
				any = true;
				object r = CallMethod(b, name, arg);
				if (r is System.Collections.IEnumerator) b.StartCoroutine((System.Collections.IEnumerator)r);
			}
			return any;
		}

		internal static void SendMessage(GameObject go, string name, object arg, SendMessageOptions options)
		{
			if (!Deliver(go, name, arg)) NoReceiver(go, name, options);
		}

		internal static void NoReceiver(GameObject go, string name, SendMessageOptions options)
		{
			if (options == SendMessageOptions.DontRequireReceiver) return;
			string text = "SendMessage " + name + " has no receiver! (" + go.name + ")";
			// RequireReceiver throws MissingMethodException in this stub, unlike Unity, which only
			// logs the missing receiver as an error.
			if (options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(text);
			WriteLog(text, true);
		}

		// ---- lifecycle ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && go.activeInHierarchy) Wake(b);
			return c;
		}

		static void Wake(MonoBehaviour b)
		{
			try
			{
				if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
				if (b.enabled && !b.destroyed) Message(b, "OnEnable");
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.SelfAndDescendants().ToList())
			{
				if (!ActiveBelow(t, go.transform)) continue;
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive) Wake(b);
					else if (b.enabled) SafeMessage(b, "OnDisable");
				}
			}
		}

		// Whether every object from t up to (not including) top is active itself.
		static bool ActiveBelow(Transform t, Transform top)
		{
			for (; t != top; t = t.parent)
				if (!t.gameObject.activeSelf) return false;
			return true;
		}

		// A message whose exception is logged, as the engine does, instead of ending the caller.
		static void SafeMessage(MonoBehaviour b, string name)
		{
			try { Message(b, name); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void EnabledChanged(Behaviour c, bool enabled)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (enabled) Wake(b); else SafeMessage(b, "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t <= 0) pendingDestroys.Add(obj);
			else timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> all = go.transform.SelfAndDescendants().ToList();
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, false);
				foreach (Transform t in all) { t.gameObject.destroyed = true; t.destroyed = true; }
				go.transform.Detach();
				objects.RemoveAll(g => g.destroyed);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) { DestroyComponent(comp, true); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool remove)
		{
			if (c.destroyed || c is Transform) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (b.enabled && c.gameObject.activeInHierarchy) SafeMessage(b, "OnDisable");
				SafeMessage(b, "OnDestroy");
			}
			if (b != null) { b.StopAllCoroutines(); b.CancelInvoke(); }
			c.destroyed = true;
			if (remove) c.gameObject.components.Remove(c);
		}

		// ---- instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(srcGo.transform, null, map, made);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map.ToList())
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (GameObject g in made) objects.Add(g);
			foreach (GameObject g in made)
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
			return original is Component ? map[original] : root;
		}

		static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name, true);
			go.isAsset = false;
			go.tag = src.gameObject.tag; go.layer = src.gameObject.layer;
			go.activeSelfValue = src.gameObject.activeSelfValue;
			made.Add(go);
			map[src.gameObject] = go;
			map[src] = go.transform;
			go.transform.localPosition = src.localPosition;
			go.transform.localRotation = src.localRotation;
			go.transform.localScale = src.localScale;
			go.transform.AttachLocal(parent);
			foreach (Component c in src.gameObject.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.children) CloneTree(child, go.transform, map, made);
			return go;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
			return f.IsPublic ? !f.IsDefined(typeof(NonSerializedAttribute)) : f.IsDefined(typeof(SerializeField));
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
			if (src is Behaviour) ((Behaviour)dst).SetEnabledSilently(((Behaviour)src).enabled);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object m;
			if (o != null && map != null && map.TryGetValue(o, out m)) return m;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			System.Collections.IList list = v as System.Collections.IList;
			if (list != null && v.GetType().IsGenericType)
			{
				System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}

		// ---- scenes ----

		internal static void RequestLevel(string name)
		{
			if (!Scenes.ContainsKey(name)) throw new SceneNotFoundException(name);
			pendingLevel = name;
		}

		/// <summary>Loads a scene at once: destroys the roots not kept on load, then runs the scene's builder.</summary>
		public static void LoadSceneNow(string name)
		{
			Action build;
			if (!Scenes.TryGetValue(name, out build)) throw new SceneNotFoundException(name);
			foreach (GameObject root in Roots().Where(g => !g.keptOnLoad).ToList()) DestroyNow(root);
			Application.loadedLevelName = name;
			build();
		}

		// ---- the frame ----

		static List<MonoBehaviour> Running()
		{
			return LiveObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
		}

		static void Each(List<MonoBehaviour> running, string message, bool needStarted)
		{
			foreach (MonoBehaviour b in running)
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy || (needStarted && !b.started)) continue;
				try { Message(b, message); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void RunFrame()
		{
			Time.Advance(Step);
			List<Action> queued;
			lock (nextFrame) { queued = nextFrame.ToList(); nextFrame.Clear(); }
			foreach (Action a in queued) a();

			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour b in running)
			{
				if (b.started || b.destroyed) continue;
				b.started = true;
				try { Message(b, "Start"); }
				catch (Exception e) { Debug.LogException(e); }
			}
			fixedAccumulator += Step * Time.timeScale;
			while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Each(running, "FixedUpdate", true);
			}
			Triggers.Run();
			Each(running, "Update", true);
			foreach (GameObject g in LiveObjects())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					try { b.RunInvokes(); }
					catch (Exception e) { Debug.LogException(e); }
					if (g.activeInHierarchy) b.RunCoroutines();
				}
			Each(running, "LateUpdate", true);
			Animation.TickAll(Time.deltaTime);
			// OnGUI runs once a frame here; Unity calls it once for each GUI event, such as layout
			// and repaint, so several times a frame.
			Each(running, "OnGUI", true);
			if (FrameEnded != null) FrameEnded();

			foreach (KeyValuePair<Object, float> d in timedDestroys.Where(d => d.Value <= Time.time).ToList())
			{
				timedDestroys.Remove(d);
				pendingDestroys.Add(d.Key);
			}
			foreach (Object o in pendingDestroys.ToList()) DestroyNow(o);
			pendingDestroys.Clear();
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadSceneNow(level);
			}
		}

		/// <summary>Runs frames for that much real time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Step));
			for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
		}

		/// <summary>The app goes to the background or comes back.</summary>
		public static void Pause(bool paused)
		{
			// An exception from OnApplicationPause reaches the caller of Pause in this stub, where
			// Unity logs it and goes on to the other behaviours.
			foreach (GameObject g in LiveObjects())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (b.awoken && !b.destroyed) CallMethod(b, "OnApplicationPause", paused);
		}
	}
}
