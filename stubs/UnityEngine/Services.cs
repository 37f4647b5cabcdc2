// Stand-in for the Unity engine (Unity 4 shapes): time, input, screen, GUI, resources, physics, application,
// player prefs, random, WWW and the Android bridge. Every value comes from EngineHost, the host's controls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get { return EngineHost.inFixed ? EngineHost.FixedStep : EngineHost.delta; } }
		public static float smoothDeltaTime { get { return EngineHost.delta; } }
		public static float realtimeSinceStartup { get { return (float)EngineHost.realtime; } }
		/// <summary>
		/// The stub stores this value but nothing reads it, so Time.deltaTime and Time.time ignore
		/// it. In Unity a timeScale of 0.5 halves deltaTime.
		/// </summary>
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return EngineHost.keys.Contains(key); }
		public static bool GetMouseButton(int button) { return EngineHost.held[button]; }
		public static bool GetMouseButtonDown(int button) { return EngineHost.down[button]; }
		public static bool GetMouseButtonUp(int button) { return EngineHost.up[button]; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch[] touches { get { return EngineHost.Touches == null ? new Touch[0] : (Touch[])EngineHost.Touches.Clone(); } }
		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static Vector3 acceleration { get { return EngineHost.Acceleration; } }
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.ScreenWidth; } }
		public static int height { get { return EngineHost.ScreenHeight; } }
	}

	// Immediate mode: each call is recorded in EngineHost.Drawn; a button answers the host's click.
	public static class GUI
	{
		public static GUISkin skin { get; set; }

		public static void Box(Rect position, string text) { EngineHost.Draw("Box", position, text, null); }
		public static void Label(Rect position, string text) { EngineHost.Draw("Label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { EngineHost.Draw("DrawTexture", position, null, image); }

		public static bool Button(Rect position, string text)
		{
			EngineHost.Draw("Button", position, text, null);
			if (EngineHost.click == null || !position.Contains(EngineHost.click.Value)) return false;
			EngineHost.click = null;
			return true;
		}
	}

	public static class Gizmos
	{
		/// <summary>
		/// The stub drops the colour, and DrawWireCube draws nothing, unlike Unity, which draws
		/// gizmos in the Scene view.
		/// </summary>
		public static Color color { set { } }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public static class Resources
	{
		// A registered asset, else a file in a Resources folder under Assets/; null when missing.
		public static Object Load(string path)
		{
			Object o;
			if (EngineHost.assets.TryGetValue(path, out o) || !Directory.Exists(EngineHost.AssetsPath)) return o;
			foreach (string dir in Directory.GetDirectories(EngineHost.AssetsPath, "Resources", SearchOption.AllDirectories))
			{
				string full = Path.Combine(dir, path), folder = Path.GetDirectoryName(full);
				if (!Directory.Exists(folder)) continue;
				foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
					if ((o = EngineHost.LoadFile(file)) != null) return EngineHost.assets[path] = o;
			}
			return null;
		}

		// Editor only, as in Unity: a player gets null.
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			Object o;
			if (!EngineHost.IsEditor) return null;
			if (!EngineHost.assets.TryGetValue(assetPath, out o) && assetPath.StartsWith("Assets/"))
			{
				o = EngineHost.LoadFile(Path.Combine(EngineHost.AssetsPath, assetPath.Substring(7)));
				if (o != null) EngineHost.assets[assetPath] = o;
			}
			return type.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, ~4); }

		// The nearest enabled collider on an active object in the mask whose bounds the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in EngineHost.FindAll(typeof(Collider)))
			{
				if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				Bounds b = EngineHost.BoundsOf(c.gameObject);
				float near = 0f, far = best;
				bool hit = true;
				for (int i = 0; i < 3 && hit; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], min = b.center[i] - b.size[i] / 2f, max = b.center[i] + b.size[i] / 2f;
					if (Math.Abs(d) < 1E-06f) { hit = o >= min && o <= max; continue; }
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					hit = near <= far;
				}
				// Only collider is set, so hitInfo.point, normal and distance stay at their
				// defaults, unlike Unity, which fills them for the hit.
				if (hit && (hitInfo.collider == null || near < best)) { best = near; hitInfo.collider = c; }
			}
			return hitInfo.collider != null;
		}
	}

	public static class Application
	{
		/// <summary>
		/// The stub only records the URL in EngineHost.OpenedUrls, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static bool isEditor { get { return EngineHost.IsEditor; } }
		public static string persistentDataPath { get { return EngineHost.DataPath(); } }
		public static string dataPath { get { return EngineHost.AssetsPath; } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, whereas Unity saves them to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return EngineHost.DeviceModel; } }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed of 0 makes every run give the same sequence, unlike Unity, whose
		/// generator starts from a varying seed.
		/// </summary>
		internal static System.Random rng = new System.Random(0);

		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
		/// <summary>
		/// NextDouble never returns 1, whereas Unity's Random.value can return 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	// Done at once: file:// reads the file, http(s) to this machine is fetched, any other host fails as offline.
	public class WWW
	{
		byte[] data;
		string err;

		public WWW(string url)
		{
			try
			{
				Uri u = new Uri(url);
				if (u.IsFile) data = File.ReadAllBytes(u.LocalPath);
				else if ((u.Scheme == "http" || u.Scheme == "https") && (u.Host == "localhost" || u.Host == "127.0.0.1"))
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
						data = Task.Run(() => client.GetByteArrayAsync(u)).Result;
				else err = "Could not resolve host: " + u.Host;
			}
			catch (Exception e) { err = e.GetBaseException().Message; }
		}

		public bool isDone { get { return true; } }
		public string error { get { return err; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
		public Texture2D texture { get { return EngineHost.Png(data); } }
	}

	public class AndroidJavaObject
	{
		internal AndroidJavaObject() { }
	}

	// Records each static call for the host; a call that returns a value answers what EngineHost.AndroidAnswer
	// gives for it, default(T) otherwise.
	public class AndroidJavaClass : AndroidJavaObject
	{
		string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			EngineHost.AndroidCalls.Add(new AndroidCall { ClassName = className, Method = methodName, Args = args });
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			object answer = EngineHost.AndroidAnswer == null ? null : EngineHost.AndroidAnswer(EngineHost.AndroidCalls[EngineHost.AndroidCalls.Count - 1]);
			return answer is T ? (T)answer : default(T);
		}
	}
}
