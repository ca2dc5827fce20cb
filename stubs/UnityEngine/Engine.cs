// Stand-in for the Unity engine (UnityEngine.dll): the clock, the application and its
// scenes, saved preferences, the log, the screen and input, and the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float s_Time, s_LevelStart, s_Real;
		static int s_Frame;
		static readonly System.Diagnostics.Stopwatch s_Watch = System.Diagnostics.Stopwatch.StartNew();
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get { return s_Time; } }
		public static float fixedTime { get { return s_Time; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelStart; } }
		public static float realtimeSinceStartup { get { return s_Real + (float)s_Watch.Elapsed.TotalSeconds; } }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get { return s_Frame; } }

		/// <summary>
		/// Time moves only when the host calls this each frame; deltaTime is dt scaled by
		/// timeScale, e.g. dt 0.02 at timeScale 0.5 adds 0.01 to time.
		/// </summary>
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			s_Time += deltaTime;
			s_Real += dt;
			s_Frame++;
		}

		internal static void LevelLoaded() { s_LevelStart = s_Time; }

		internal static void Reset() { s_Time = s_LevelStart = 0f; s_Frame = 0; timeScale = 1f; deltaTime = 0f; }
	}

	public static class Application
	{
		static string s_Level = "";
		static string s_Pending;
		static int s_LevelIndex;
		static string s_Root = Path.Combine(Path.GetTempPath(), "unity-standin");

		/// <summary>Builds a scene's objects when the game loads it: the host sets this.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Where the player's files go (persistentDataPath, caches, data): the host may set it.</summary>
		public static string RootFolder
		{
			get { return s_Root; }
			set { s_Root = value; }
		}

		/// <summary>URLs that the game asked the device to open.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return s_Pending != null; } }
		public static bool runInBackground;
		public static int targetFrameRate;
		public static string loadedLevelName { get { return s_Level; } }
		public static int loadedLevel { get { return s_LevelIndex; } }
		public static string unityVersion { get { return "4.6.7f1"; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.Chinese;

		static string Dir(string name)
		{
			string d = Path.Combine(s_Root, name);
			Directory.CreateDirectory(d);
			return d;
		}

		public static string persistentDataPath { get { return Dir("persistent"); } }
		public static string temporaryCachePath { get { return Dir("cache"); } }
		public static string dataPath { get { return Dir("data"); } }
		public static string streamingAssetsPath { get { return Dir("streaming"); } }

		public static void LoadLevel(string name) { s_Pending = name; }

		/// <summary>
		/// The index is kept as its digits, so SceneLoader gets "2" as the scene name, where Unity
		/// loads build index 2.
		/// </summary>
		public static void LoadLevel(int index) { s_Pending = index.ToString(); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			s_Pending = name;
			// Reports done at once, though the scene only changes when LoadPendingLevel runs;
			// Unity's isDone stays false until loading ends.
			return new AsyncOperation { isDone = true };
		}

		/// <summary>At the end of a frame: the old scene's objects go, the new scene's come.</summary>
		internal static void LoadPendingLevel()
		{
			if (s_Pending == null) return;
			string name = s_Pending;
			s_Pending = null;
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (go.transform.parent == null && !go.m_KeepOnLoad) PlayerLoop.DestroyNow(go);
			s_Level = name;
			// loadedLevel counts loads from 1 instead of giving the build index as Unity does.
			s_LevelIndex++;
			Time.LevelLoaded();
			Debug.Log("[scene] " + name);
			PlayerLoop.Loading = true;
			try { if (SceneLoader != null) SceneLoader(name); }
			finally { PlayerLoop.Loading = false; }
			GameObject.WakeScene();
			foreach (GameObject go in GameObject.s_All.ToArray())
				go.SendMessage("OnLevelWasLoaded", s_LevelIndex, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Starts the first scene.</summary>
		public static void StartScene(string name)
		{
			s_Pending = name;
			LoadPendingLevel();
		}

		internal static void Reset() { s_Level = ""; s_Pending = null; s_LevelIndex = 0; OpenedUrls.Clear(); }

		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("[OpenURL] " + url); }

		public static void Quit() { Debug.Log("[Application.Quit]"); }

		public static void CaptureScreenshot(string filename)
		{
			// Writes an empty file where Unity saves a PNG of the screen.
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this run and Save does nothing; Unity keeps them on the
		/// device.
		/// </summary>
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); }
		public static void DeleteAll() { s_Values.Clear(); }
		public static void Save() { }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public static class Debug
	{
		/// <summary>Everything the game logged, in order; the host prints it.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static bool isDebugBuild { get { return true; } }

		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			lock (Lines) Lines.Add(line);
			if (Output != null) Output(line);
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void Break() { }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static float dpi = 160f;
		public static bool sleepTimeout_never;
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Gyroscope gyro = new Gyroscope();
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled;
		public static Touch GetTouch(int index) { return new Touch(); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public class Gyroscope
	{
		public bool enabled;
		public Vector3 rotationRate;
		public Quaternion attitude = Quaternion.identity;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		/// <summary>Makes a game object tree a prefab (an asset, as the editor saves it), for a host to hand to scripts.</summary>
		public static GameObject AsPrefab(GameObject go)
		{
			go.MakePrefab();
			return go;
		}

		/// <summary>Puts an asset in the Resources folder (the host's prefabs and the like).</summary>
		public static void Register(string path, Object asset) { s_Assets[path] = asset; }

		/// <summary>
		/// An asset by its path. A prefab that the host registered is that object; anything
		/// else is a blank placeholder (art is not shipped): a texture for image folders, an
		/// empty, inactive game object for prefabs.
		/// </summary>
		public static Object Load(string path)
		{
			Object o;
			if (s_Assets.TryGetValue(path, out o)) return o;
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			if (o != null && type.IsInstanceOfType(o)) return o;
			// Any texture request the registry cannot meet gets a blank 2x2 texture, where Unity
			// returns null for a missing asset.
			if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Texture)) { Texture2D t = new Texture2D(2, 2); t.name = Path.GetFileName(path); return t; }
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(AudioClip)) { AudioClip c = new AudioClip(); c.name = Path.GetFileName(path); return c; }
			return null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>
		/// Always empty; Unity returns the folder's assets.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[0]; }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		public static void UnloadAsset(Object asset) { }
	}

	public class TextAsset : Object
	{
		public string text = "";
		public byte[] bytes = new byte[0];
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed text instead of the device's own values, which Unity reports.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "standin-device"; } }
		public static string deviceModel { get { return "standin"; } }
		public static string deviceName { get { return "standin"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return 1024; } }
		public static int graphicsMemorySize { get { return 256; } }
	}
}
