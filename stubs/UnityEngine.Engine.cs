// Stand-in for Unity 4's player loop (frames, Awake/Start/Update, Invoke, coroutines, Destroy, scene loads) plus Time, Screen, Application, Debug, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// The host's handle on the engine: run frames, load scenes, keep prefabs.
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal class Scene
		{
			public string name;
			public Action build;
		}

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
		internal static readonly List<Scene> scenes = new List<Scene>();
		internal static int pendingLoad = -1;
		internal static bool deferAwake;

		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		public static IEnumerable<GameObject> Objects
		{
			get { foreach (var go in all.ToArray()) if (go.InScene) yield return go; }
		}

		public static void Reset()
		{
			foreach (var go in all.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			all.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			asyncOps.Clear();
			pendingLoad = -1;
			deferAwake = false;
			Input.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Screen.width = 800;
			Screen.height = 480;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.quitRequested = false;
		}

		public static void MakePrefab(GameObject root)
		{
			var t = root.transform;
			if (t.parentT != null) { t.parentT.children.Remove(t); t.parentT = null; }
			MarkPrefab(root);
		}

		static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform c in go.transform) MarkPrefab(c.gameObject);
		}

		public static void Run(float seconds, float dt = 1f / 30)
		{
			int n = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < n; i++) Frame(dt);
		}

		public static void Frame(float dt = 1f / 30)
		{
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			// Real time advances by the frame's dt rather than by the wall clock, unlike Unity's
			// realtimeSinceStartup.
			Time.realtimeSinceStartup += dt;
			Time.frameCount++;

			foreach (var mb in Behaviours())
				if (!mb.started && Runnable(mb))
				{
					mb.started = true;
					var r = Call(mb, "Start") as IEnumerator;
					if (r != null) StartCoroutine(mb, r, null);
				}
			// Only Start, Update, LateUpdate and OnGUI are called each frame; FixedUpdate is never
			// called here, unlike Unity, which calls it on a fixed time step.
			foreach (var mb in Behaviours()) if (mb.started && Runnable(mb)) Call(mb, "Update");

			RunInvokes();
			foreach (var op in asyncOps)
				if (!op.isDone) { op.steps++; op.progress = Math.Min(0.9f, 0.3f * op.steps); }
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner) { co.done = true; continue; }
				if (!(co.wait is WaitForEndOfFrame) && Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);

			foreach (var mb in Behaviours()) if (mb.started && Runnable(mb)) Call(mb, "LateUpdate");
			// OnGUI is called once per frame here, unlike Unity, which calls it once per GUI
			// event, so several times a frame for layout, repaint and input.
			foreach (var mb in Behaviours()) if (mb.started && Runnable(mb)) Call(mb, "OnGUI");

			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner) { co.done = true; continue; }
				if (co.wait is WaitForEndOfFrame && Time.frameCount >= co.readyFrame) Step(co);
			}
			coroutines.RemoveAll(c => c.done);

			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}

			int load = pendingLoad;
			pendingLoad = -1;
			foreach (var op in asyncOps)
				if (!op.isDone && op.progress >= 0.9f && op.allowSceneActivation)
				{
					op.isDone = true;
					op.progress = 1;
					load = op.scene;
				}
			asyncOps.RemoveAll(o => o.isDone);
			if (load >= 0) LoadSceneNow(load);

			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in all.ToArray())
				if (go.InScene)
					foreach (var c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runnable(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.awoken && mb.go.InScene && mb.go.activeInHierarchy;
		}

		static void RunInvokes()
		{
			var due = invokes.FindAll(i => i.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (var inv in due)
			{
				if (!invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (!inv.owner) { invokes.Remove(inv); continue; }
				var m = FindMethod(inv.owner.GetType(), inv.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else InvokeMethod(m, inv.owner, null);
			}
		}

		// ---- scenes ----

		public static void LoadScene(string name)
		{
			int i = Application.SceneIndex(name);
			if (i < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
			else LoadSceneNow(i);
		}

		internal static void LoadSceneNow(int index)
		{
			foreach (var go in all.ToArray()) if (go.InScene && go.transform.parent == null) DestroyNow(go);
			destroyQueue.RemoveAll(o => o.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			deferAwake = true;
			try { scenes[index].build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { deferAwake = false; }
			foreach (var go in all.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && !mb.destroyed && go.activeInHierarchy) Awake(mb);
				}
			}
		}

		// ---- lifecycle ----

		internal static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
		}

		static void AwakeTree(GameObject go)
		{
			if (!go.InScene || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken && !mb.destroyed) Awake(mb);
			}
			foreach (Transform ch in go.transform) AwakeTree(ch.gameObject);
		}

		// After an activation change: Awake what became active, stop coroutines of what became inactive.
		internal static void ActivityChanged(GameObject go)
		{
			if (go.activeInHierarchy)
			{
				if (!deferAwake) AwakeTree(go);
			}
			else
			{
				foreach (var co in coroutines)
					for (var t = co.owner.transform; t != null; t = t.parentT)
						if (t == go.transform) { co.done = true; break; }
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Transform ch in go.transform) DestroyNow(ch.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				var p = go.transform.parentT;
				if (p != null) p.children.Remove(go.transform);
				all.Remove(go);
				return;
			}
			var comp = o as Component;
			if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
			if (comp != null)
			{
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken) Call(mb, "OnDestroy");
			c.destroyed = true;
			if (mb == null) return;
			invokes.RemoveAll(i => i.owner == (object)mb);
			foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcRoot == null) return (Object)original.ShallowCopy();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clones = new List<Component>();
			var root = CloneTree(srcRoot, null, map, clones);
			root.name = srcRoot.name + "(Clone)";
			foreach (var c in clones) RemapFields(c, map);
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			if (!deferAwake) AwakeTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> clones)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.SetSelfRaw(src.activeSelf);
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// Every field is copied, private ones included, and reference fields other than
				// arrays, Lists and delegates stay shared with the source, unlike Unity, which
				// copies only serialized fields and gives serializable objects their own copies.
				var cc = (Component)c.ShallowCopy();
				cc.go = go;
				cc.AfterClone();
				go.components.Add(cc);
				map[c] = cc;
				clones.Add(cc);
			}
			foreach (var ch in st.children.ToArray()) CloneTree(ch.gameObject, t, map, clones);
			return go;
		}

		static void RemapFields(object target, Dictionary<object, object> map)
		{
			for (var t = target.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType && !f.FieldType.IsArray) continue;
					var v = f.GetValue(target);
					var nv = Remap(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
				}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			var d = v as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (var one in d.GetInvocationList())
				{
					object target;
					var nd = one.Target != null && map.TryGetValue(one.Target, out target)
						? Delegate.CreateDelegate(one.GetType(), target, one.Method) : one;
					result = Delegate.Combine(result, nd);
				}
				return result;
			}
			var a = v as Array;
			if (a != null && a.Rank == 1)
			{
				var copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var x in (IList)v) copy.Add(Remap(x, map));
				return copy;
			}
			return v;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("Coroutine couldn't be started!"); return null; }
			if (owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || co.done) { co.done = true; return; }
			co.wait = co.routine.Current;
			co.readyFrame = co.wait is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			var w = co.wait as WaitForSeconds;
			if (w != null) co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frameCount < co.readyFrame) return false;
			var w = co.wait;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		// ---- reflection ----

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			MethodInfo found;
			if (methodCache.TryGetValue((type, name, argc), out found)) return found;
			for (var t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == argc) { found = m; break; }
			methodCache[(type, name, argc)] = found;
			return found;
		}

		static object Call(MonoBehaviour mb, string name)
		{
			var m = FindMethod(mb.GetType(), name, 0);
			return m == null ? null : InvokeMethod(m, mb, null);
		}

		internal static object InvokeMethod(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		// SendMessage to one component: true if it has the method.
		internal static bool SendTo(Component c, string name, object value)
		{
			if (!(c is MonoBehaviour)) return false;
			var t = c.GetType();
			var m = FindMethod(t, name, value != null ? 1 : 0) ?? FindMethod(t, name, value != null ? 0 : 1);
			if (m == null) return false;
			var ps = m.GetParameters();
			InvokeMethod(m, c, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
			return true;
		}

		internal static object Convert(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			if (t.IsPrimitive && v is IConvertible) return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
			return v;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal int readyFrame;
		internal float resumeAt;
		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene, steps;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 until SetResolution is called, unlike Unity, which reports the
		/// device's screen.
		/// </summary>
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The fullscreen argument is ignored here.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		/// <summary>
		/// Always reports Android, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static bool quitRequested;

		/// <summary>
		/// Settable, and taken from the UNITY_PERSISTENT_DATA_PATH environment variable or else a
		/// folder in the user's home, unlike Unity, where it is read-only and fixed per platform.
		/// </summary>
		public static string persistentDataPath { get; set; } =
			Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string p && p != ""
				? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sniper-data");

		public static void RegisterScene(string name, Action build)
		{
			int i = SceneIndex(name);
			if (i >= 0) Engine.scenes[i].build = build;
			else Engine.scenes.Add(new Engine.Scene { name = name, build = build });
		}

		internal static int SceneIndex(string name)
		{
			return Engine.scenes.FindIndex(s => s.name == name);
		}

		static bool Known(int index, object level)
		{
			if (index >= 0 && index < Engine.scenes.Count) return true;
			Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been registered");
			return false;
		}

		public static void LoadLevel(int index) { if (Known(index, index)) Engine.pendingLoad = index; }

		public static void LoadLevel(string name) { if (Known(SceneIndex(name), name)) Engine.pendingLoad = SceneIndex(name); }

		public static AsyncOperation LoadLevelAsync(int index) { return Known(index, index) ? StartAsync(index) : null; }

		public static AsyncOperation LoadLevelAsync(string name) { return Known(SceneIndex(name), name) ? StartAsync(SceneIndex(name)) : null; }

		static AsyncOperation StartAsync(int index)
		{
			var op = new AsyncOperation { scene = index };
			Engine.asyncOps.Add(op);
			return op;
		}

		/// <summary>
		/// Only sets quitRequested for the host to read; unlike Unity, nothing shuts down.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		public static readonly List<string> Logs = new List<string>();

		static void Add(string line)
		{
			lock (Logs) Logs.Add(line);
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Add(Text(message)); }
		public static void Log(object message, Object context) { Add(Text(message)); }
		/// <summary>
		/// Warnings get no prefix, so in Logs they look like plain messages, unlike Unity, which
		/// marks them as warnings; context arguments are ignored and no stack trace is kept.
		/// </summary>
		public static void LogWarning(object message) { Add(Text(message)); }
		public static void LogWarning(object message, Object context) { Add(Text(message)); }
		public static void LogError(object message) { Add("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { Add("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Add("Exception: " + exception); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// Reads files from a Resources folder beside the running program instead of Unity's built
		/// assets: .xml, .txt and .json become TextAssets, .png and .jpg become an empty Texture2D
		/// without their pixels, and other extensions give null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (var f in Directory.GetFiles(dir, file + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) != file) continue;
				string ext = Path.GetExtension(f).ToLowerInvariant();
				Object o = null;
				if (ext == ".xml" || ext == ".txt" || ext == ".json") o = new TextAsset(File.ReadAllText(f));
				else if (ext == ".png" || ext == ".jpg") o = new Texture2D();
				if (o != null && systemTypeInstance.IsInstanceOfType(o)) { o.name = file; return o; }
			}
			return null;
		}
	}
}
