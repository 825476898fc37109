// Stands in for the engine's services: Time (simulated), Debug (to standard output), Application, Screen, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Each frame lasts 1/60 s of simulated time, times timeScale; no wall clock.
	public static class Time
	{
		internal const float FrameSeconds = 1f / 60f;
		internal static float now, fixedNow, frameDelta = FrameSeconds, realtime;
		internal static int frames;
		internal static bool inFixed;
		public static float time { get { return inFixed ? fixedNow : now; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return realtime; } }
		public static int frameCount { get { return frames; } }
		internal static void Reset() { now = fixedNow = realtime = 0f; frames = 0; inFixed = false; frameDelta = FrameSeconds; fixedDeltaTime = 0.02f; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
		public static void LogException(Exception e) { lock (Engine.Errors) Engine.Errors.Add(e); Console.WriteLine("Exception: " + e); }
		// A debug build is one built in the Debug configuration, which dotnet run and dotnet test build by default.
#if DEBUG
		public static bool isDebugBuild { get { return true; } }
#else
		public static bool isDebugBuild { get { return false; } }
#endif
	}

	public static class Application
	{
		public static int targetFrameRate { set { } }
		// Inside a frame the load happens at its end, as the engine does; from the host, at once.
		public static void LoadLevel(string name) { Scene.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Scene.RequestLoad(name, true); }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static float dpi { get { return 326f; } }
	}

	// Kept in one JSON file (setting PLAYERPREFS_FILE), written on every change; ints and strings, as src/ uses.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string f && f != "" ? f : Path.Combine(Path.GetTempPath(), "playerprefs.json"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
						prefs[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : (object)p.Value.GetInt32();
				return prefs;
			}
		}
		internal static void Reload() { prefs = null; }

		static void Save()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, object> p in Prefs)
					{
						if (p.Value is string s) w.WriteString(p.Key, s);
						else w.WriteNumber(p.Key, (int)p.Value);
					}
					w.WriteEndObject();
				}
				string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
				Directory.CreateDirectory(dir);
				File.WriteAllBytes(FilePath, ms.ToArray());
			}
		}
		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		static T Get<T>(string key, T def) { return Prefs.TryGetValue(key, out object v) && v is T t ? t : def; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}
}
