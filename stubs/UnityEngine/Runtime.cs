// Plain stand-in for the Unity engine (UnityEngine), not the engine: input, time, screen,
// application requests and saved preferences. The host sets the input and the time each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase {
		Began
	}

	public enum KeyCode {
		None,
		Escape
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static KeyCode keyDown;

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Time {
		public static float time;
	}

	// A phone's landscape screen.
	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	// Records what the scripts ask for: the host loads the scene after the frame and shows the rest.
	public static class Application {
		public static int targetFrameRate;
		public static string levelToLoad;
		public static string openedURL;
		public static bool quitAsked;

		public static void LoadLevel(string name) {
			levelToLoad = name;
		}

		public static void OpenURL(string url) {
			openedURL = url;
		}

		public static void Quit() {
			quitAsked = true;
		}
	}

	// Typed values by key; Save writes them to PlayerPrefs.txt in the working folder, which the next
	// start of the program reads.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, object> prefs = Load();

		static Dictionary<string, object> Load() {
			Dictionary<string, object> loaded = new Dictionary<string, object>();
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
				string[] part = line.Split('\t', 3);
				loaded[part[0]] = part[1] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture)
					: part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
			}
			return loaded;
		}

		public static void Save() {
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string")
				+ "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}

		public static void SetFloat(string key, float value) {
			prefs[key] = value;
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
		}

		public static bool HasKey(string key) => prefs.ContainsKey(key);

		public static void DeleteAll() {
			prefs.Clear();
		}
	}
}
