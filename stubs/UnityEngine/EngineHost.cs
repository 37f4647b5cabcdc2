// Stand-in for the Unity engine: EngineHost is the host's controls (not a Unity type). The host (a test or the
// example) runs frames, sets screen, platform and input, clicks GUI, registers prefabs and reads what came back.
// Inside: the message calls, object life cycle, coroutines, cloning and asset files of the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class GuiRecord
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public Texture Image;
	}

	public class AndroidCall
	{
		public string ClassName;
		public string Method;
		public object[] Args;
	}

	public static class EngineHost
	{
		internal const float FixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3], was = new bool[3];
		internal static double time, realtime, fixedTime;
		internal static float delta;
		internal static bool inFixed;
		internal static int frame;
		internal static Vector2? click;
		static string dataPath;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static readonly List<GuiRecord> Drawn = new List<GuiRecord>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<AndroidCall> AndroidCalls = new List<AndroidCall>();
		public static int ScreenWidth { get; set; }
		public static int ScreenHeight { get; set; }
		public static RuntimePlatform Platform { get; set; }
		public static bool IsEditor { get; set; }
		public static string DeviceModel { get; set; }
		public static Vector3 MousePosition { get; set; }
		public static Touch[] Touches { get; set; }
		public static Vector3 Acceleration { get; set; }
		public static string AssetsPath { get; set; }
		public static int RandomSeed { set { Random.rng = new System.Random(value); } }
		// The device's direct answer to a CallStatic<T> (null, or a value of another type: default(T)).
		public static Func<AndroidCall, object> AndroidAnswer { get; set; }

		static EngineHost() { Reset(); }

		// Back to a fresh engine: every object gone (no messages), records, input, prefs and assets cleared.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Forget(g);
			foreach (Object o in assets.Values) { o.destroyed = true; if (o is GameObject) Forget((GameObject)o); }
			objects.Clear(); doomed.Clear(); routines.Clear(); assets.Clear(); keys.Clear();
			Drawn.Clear(); OpenedUrls.Clear(); AndroidCalls.Clear(); PlayerPrefs.values.Clear();
			Array.Clear(held, 0, 3); Array.Clear(down, 0, 3); Array.Clear(up, 0, 3); Array.Clear(was, 0, 3);
			time = realtime = fixedTime = 0; delta = 0f; frame = 0; click = null; inFixed = false;
			ScreenWidth = 1024; ScreenHeight = 768; Platform = RuntimePlatform.WindowsEditor; IsEditor = true; DeviceModel = "PC";
			MousePosition = new Vector3(); Touches = new Touch[0]; Acceleration = new Vector3();
			RandomSeed = 0; AndroidAnswer = null; Time.timeScale = 1f; GUI.skin = null; RenderSettings.fog = false;
			AssetsPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? "Assets";
			if (dataPath != null && Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
			dataPath = null;
		}

		static string FindAssets(string dir)
		{
			for (; dir != null; dir = Path.GetDirectoryName(dir))
				if (Directory.Exists(Path.Combine(dir, "Assets"))) return Path.Combine(dir, "Assets");
			return null;
		}

		internal static string DataPath()
		{
			if (dataPath == null) Directory.CreateDirectory(dataPath = Path.Combine(Path.GetTempPath(), "engine-data-" + Guid.NewGuid().ToString("N")));
			return dataPath;
		}

		public static void SetMouseButton(int button, bool pressed) { held[button] = pressed; }
		public static void SetKey(KeyCode key, bool pressed) { if (pressed) keys.Add(key); else keys.Remove(key); }

		// A click at GUI coordinates (y from the top) for the next frame's OnGUI.
		public static void Click(float guiX, float guiY) { click = new Vector2(guiX, guiY); }

		// A prefab or asset for Resources.Load(path) / LoadAssetAtPath(path, type); a GameObject leaves the scene.
		public static void RegisterAsset(string path, Object asset)
		{
			GameObject g = asset as GameObject;
			if (g != null)
				foreach (GameObject x in Tree(g)) { x.inScene = false; objects.Remove(x); routines.FindAll(c => (object)c.owner.go == x).ForEach(Stop); }
			assets[path] = asset;
		}

		// OnApplicationPause(paused) to every active behaviour, as when the app goes to or comes back from the background.
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", false, paused); }

		// One frame: time, fixed steps, Update, coroutines, LateUpdate, render messages, OnGUI, end of frame, destroys.
		public static void Frame(float deltaTime = 1f / 60f)
		{
			frame++;
			for (int i = 0; i < 3; i++) { down[i] = held[i] && !was[i]; up[i] = !held[i] && was[i]; was[i] = held[i]; }
			realtime += deltaTime;
			delta = deltaTime * Time.timeScale;
			time += delta;
			// Catch-up is not capped: Frame(1f) at a time scale of 1 runs 50 FixedUpdate steps,
			// whereas Unity limits how far one frame may advance with Time.maximumDeltaTime.
			while (fixedTime + FixedStep <= time + 1E-06)
			{
				fixedTime += FixedStep;
				inFixed = true;
				StartPending();
				Broadcast("FixedUpdate", true, null);
				Resume(c => c.wait is WaitForFixedUpdate);
				inFixed = false;
			}
			StartPending();
			Broadcast("Update", true, null);
			Resume(Ready);
			Broadcast("LateUpdate", true, null);
			foreach (Camera cam in Camera.allCameras)
			{
				SendTo(cam.gameObject, "OnPreRender");
				SendTo(cam.gameObject, "OnPostRender");
			}
			if (IsEditor) { Broadcast("OnDrawGizmos", false, null); Broadcast("OnDrawGizmosSelected", false, null); }
			Drawn.Clear();
			// OnGUI runs once per frame here, so a Click is seen in that single call; Unity calls
			// OnGUI several times per frame, once per GUI event such as layout, repaint and input.
			Broadcast("OnGUI", true, null);
			click = null;
			Resume(c => c.wait is WaitForEndOfFrame);
			while (doomed.Count > 0)
			{
				Object[] now = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in now) Kill(o);
			}
		}

		public static void Frames(int count, float deltaTime = 1f / 60f) { for (int i = 0; i < count; i++) Frame(deltaTime); }

		public static void Seconds(float seconds, float deltaTime = 1f / 60f) { Frames((int)Math.Ceiling(seconds / deltaTime - 1E-04), deltaTime); }

		// Frames until the condition holds (checked before each frame); false if it still fails after maxFrames.
		public static bool Until(Func<bool> condition, int maxFrames = 600, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame(deltaTime);
			}
			return condition();
		}

		// ---- messages ----

		static MethodInfo Method(Type type, string name, int count)
		{
			var key = (type, name, count);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && x.GetParameters().Length == count) { m = x; break; }
			return methods[key] = m;
		}

		// Calls the method (any visibility) if the behaviour has it; the result, or null.
		internal static object Invoke(MonoBehaviour b, string name, int count, object arg)
		{
			MethodInfo m = Method(b.GetType(), name, count);
			if (m == null) return null;
			try { return m.Invoke(b, count == 0 ? null : new object[] { arg }); }
			catch (Exception e) { Console.WriteLine(e is TargetInvocationException ? e.InnerException : e); }
			return null;
		}

		internal static bool Call(MonoBehaviour b, string name, int count, object arg)
		{
			if (Method(b.GetType(), name, count) == null) return false;
			Invoke(b, name, count, arg);
			return true;
		}

		static void Broadcast(string name, bool started, object arg)
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enabled && !b.destroyed && b.awoken && (b.started || !started) && g.activeInHierarchy) Call(b, name, arg == null ? 0 : 1, arg);
				}
		}

		static void SendTo(GameObject g, string name)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, name, 0, null);
		}

		// Start for every enabled behaviour on an active object that has not started yet.
		static void StartPending()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (GameObject g in objects.ToArray())
					foreach (Component c in g.comps.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b == null || b.started || !b.awoken || !b.enabled || b.destroyed || !g.activeInHierarchy) continue;
						b.started = any = true;
						Call(b, "Start", 0, null);
					}
			}
		}

		// Awake the first time, then OnEnable when enabled.
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", 0, null); }
			if (b.enabled && b.go.activeInHierarchy) Call(b, "OnEnable", 0, null);
		}

		// ---- life cycle ----

		internal static List<GameObject> Tree(GameObject g)
		{
			List<GameObject> all = new List<GameObject> { g };
			for (int i = 0; i < all.Count; i++) foreach (Transform k in all[i].transform.kids) all.Add(k.go);
			return all;
		}

		// Runs a change, then sends OnEnable/OnDisable (and Awake) where activity changed; stops coroutines of deactivated objects.
		internal static void ChangeActivity(GameObject g, Action change)
		{
			List<GameObject> tree = Tree(g);
			List<bool> before = tree.ConvertAll(x => x.activeInHierarchy);
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in tree[i].comps.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (now) Wake(b);
					else if (b.awoken && b.enabled) Call(b, "OnDisable", 0, null);
				}
				if (!now) routines.FindAll(c => (object)c.owner.go == tree[i]).ForEach(Stop);
			}
		}

		internal static void Reparent(Transform t, Transform parent)
		{
			Vector3 pos = t.position, scale = t.lossyScale;
			Quaternion rot = t.rotation;
			ChangeActivity(t.go, delegate
			{
				if (t.parentTransform != null) t.parentTransform.kids.Remove(t);
				t.parentTransform = parent;
				if (parent != null) parent.kids.Add(t);
			});
			t.position = pos;
			t.rotation = rot;
			t.ls = parent == null ? scale : Vector3.Unscale(scale, parent.lossyScale);
		}

		static void Kill(Object o)
		{
			// Destroying a Transform is silently ignored here, while Unity refuses it with an
			// error.
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			MonoBehaviour mb = o as MonoBehaviour;
			if (g != null)
			{
				List<GameObject> tree = Tree(g);
				foreach (GameObject x in tree)
					if (x.activeInHierarchy)
						foreach (Component c in x.comps.ToArray())
							if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, "OnDisable", 0, null);
				foreach (GameObject x in tree)
					foreach (Component c in x.comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy", 0, null);
				if (g.transform.parentTransform != null) g.transform.parentTransform.kids.Remove(g.transform);
				foreach (GameObject x in tree) Forget(x);
			}
			else if (o is Component && !(o is Transform))
			{
				Component c = (Component)o;
				if (mb != null && mb.awoken)
				{
					if (mb.enabled && c.go.activeInHierarchy) Call(mb, "OnDisable", 0, null);
					Call(mb, "OnDestroy", 0, null);
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
				routines.FindAll(r => (object)r.owner == mb).ForEach(Stop);
			}
			else if (!(o is Transform)) o.destroyed = true;
		}

		static void Forget(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.comps) c.destroyed = true;
			objects.Remove(g);
			routines.FindAll(c => (object)c.owner.go == g).ForEach(Stop);
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in objects)
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// ---- coroutines ----

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.go.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Console.WriteLine(e); }
			if (c.done) return;
			if (!more) { Stop(c); return; }
			c.wait = c.routine.Current;
			c.frame = frame;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = time + w.seconds;
		}

		internal static void Stop(Coroutine c) { c.done = true; routines.Remove(c); }

		// After Update: plain yields, WaitForSeconds (scaled time), WWW and nested coroutines, from the next frame on.
		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForFixedUpdate || c.wait is WaitForEndOfFrame || c.frame >= frame) return false;
			if (c.wait is WaitForSeconds) return time >= c.until - 1E-06;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			return !(c.wait is Coroutine) || ((Coroutine)c.wait).done;
		}

		static void Resume(Predicate<Coroutine> due)
		{
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && due(c) && c.owner.go.activeInHierarchy && !c.owner.destroyed) Step(c);
		}

		// ---- cloning ----

		// Clones the object with its children and components; references inside the copied tree point at the copies.
		internal static Object Clone(Object original)
		{
			Component oc = original as Component;
			GameObject root = oc != null ? oc.go : original as GameObject;
			if (root == null) return original.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = Tree(root), made = new List<GameObject>();
			foreach (GameObject s in tree)
			{
				GameObject g = new GameObject(s == root ? s.name + "(Clone)" : s.name, false) { layer = s.layer, self = s.self };
				map[s] = g;
				map[s.transform] = g.transform;
				foreach (Component c in s.comps)
				{
					if (c is Transform) continue;
					Component k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.go = g;
					g.comps.Add(k);
					map[c] = k;
				}
				Transform t = s.transform, u = g.transform;
				u.lp = s == root ? t.position : t.lp;
				u.lr = s == root ? t.rotation : t.lr;
				u.ls = t.ls;
				if (s != root) { u.parentTransform = (Transform)map[t.parentTransform]; u.parentTransform.kids.Add(u); }
				made.Add(g);
			}
			foreach (GameObject s in tree)
				foreach (Component c in s.comps)
					if (!(c is Transform)) { CopyFields(c, (Component)map[c], map); ((Component)map[c]).Cloned(); }
			foreach (GameObject g in made) { g.inScene = true; objects.Add(g); }
			foreach (GameObject g in made)
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour && g.activeInHierarchy) Wake((MonoBehaviour)c);
			return (Object)map[original];
		}

		// Engine components copy their whole state; scripts copy what Unity serializes (public, non-delegate fields).
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool engine = t.Assembly == typeof(EngineHost).Assembly;
				// This differs from Unity's serialization: private fields marked SerializeField
				// are not copied while public NonSerialized ones are, and a field holding a plain
				// serializable class keeps the same instance in both copies instead of getting its
				// own.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || (f.IsPublic && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
						f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object r;
			if (v is Object) return map.TryGetValue(v, out r) ? r : v;
			IList list = v as IList;
			if (list == null) return v;
			list = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
			for (int i = 0; i < list.Count; i++) if (list[i] is Object) list[i] = Remap(list[i], map);
			return list;
		}

		// ---- assets, bounds, GUI records ----

		internal static Object LoadFile(string file)
		{
			if (!File.Exists(file)) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object o = ext == ".png" ? Png(File.ReadAllBytes(file)) : null;
			if (Array.IndexOf(new[] { ".txt", ".xml", ".csv", ".json", ".bytes", ".html", ".htm", ".yaml", ".fnt" }, ext) >= 0) o = new TextAsset(File.ReadAllText(file));
			if (o != null) o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}

		// A Texture2D of the PNG's size (read from its header), or null when the data is no PNG.
		internal static Texture2D Png(byte[] d)
		{
			if (d == null || d.Length < 24 || Encoding.ASCII.GetString(d, 1, 3) != "PNG") return null;
			return new Texture2D(d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19], d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23]);
		}

		// From the object's position and lossy scale: a unit box, or the box around its mesh.
		internal static Bounds BoundsOf(GameObject g)
		{
			Transform t = g.transform;
			MeshFilter f = g.GetComponent<MeshFilter>();
			Vector3[] v = f != null && f.mesh != null ? f.mesh.vertices : new Vector3[0];
			if (v.Length == 0) return new Bounds(t.position, Vector3.Abs(t.lossyScale));
			Vector3 min = t.TransformPoint(v[0]), max = min;
			foreach (Vector3 p in v)
			{
				Vector3 w = t.TransformPoint(p);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
			return new Bounds((min + max) / 2f, max - min);
		}

		internal static void Draw(string kind, Rect rect, string text, Texture image)
		{
			Drawn.Add(new GuiRecord { Kind = kind, Rect = rect, Text = text, Image = image });
		}
	}
}
