// Stand-in for the Unity engine's static services (Application, PlayerPrefs, Resources, Time,
// Input, Screen, Debug): just the members the game's scripts call, backed by Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		// takes effect at the end of the frame
		public static void LoadLevel(string name) => Engine.levelToLoad = name;

		public static void Quit() => Engine.QuitCalled = true;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Engine.DataPath);
				return Engine.DataPath;
			}
		}
	}

	// kept in a file under persistentDataPath, written by Save
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
		}

		private static Store store;
		private static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		private static Store prefs => store ??= File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();

		internal static void forget() => store = null;

		public static bool HasKey(string key) => prefs.strings.ContainsKey(key) || prefs.ints.ContainsKey(key);
		public static string GetString(string key) => prefs.strings.TryGetValue(key, out string value) ? value : "";
		public static int GetInt(string key) => prefs.ints.TryGetValue(key, out int value) ? value : 0;

		public static void SetString(string key, string value)
		{
			prefs.ints.Remove(key);
			prefs.strings[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			prefs.strings.Remove(key);
			prefs.ints[key] = value;
		}

		public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));
	}

	public static class Resources
	{
		// the prefab the host registered under that path, or null
		public static Object Load(string path) => Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		public static Vector3 mousePosition => Engine.mousePosition;
		/// <summary>
		/// Only button 0 can ever read as held. Every other button is always false here, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
		public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
	}

	public static class Screen
	{
		// portrait by default
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static bool autorotateToPortraitUpsideDown = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The fullscreen argument is ignored; only the two sizes are stored.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}
}
