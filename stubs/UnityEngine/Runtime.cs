// Stand-in for the Unity engine's runtime services: time, saved preferences, input, the platform,
// logging, quality settings and the immediate-mode GUI labels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	/// <summary>Saved preferences; Save writes them to the file at path, which the next run reads.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = File.Exists(path)
						? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		static string Get(string key) => Values.TryGetValue(key, out string v) ? v : null;
		public static int GetInt(string key, int defaultValue = 0) => Get(key) is string v ? int.Parse(v) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));

		/// <summary>Forgets every value and the file, as a new player has none.</summary>
		public static void DeleteAll() {
			values = new Dictionary<string, string>();
			File.Delete(path);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>Set by the host; Android shows the ad button and drives the car by the touch rig.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Read by the host, which ends the program.</summary>
		public static bool quitRequested;
		public static void Quit() => quitRequested = true;
	}

	/// <summary>The keyboard, as the host holds its axes and keys.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> keys = new HashSet<string>();
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKey(string name) => keys.Contains(name);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
	}

	/// <summary>The quality level, kept with the saved preferences as the engine keeps it.</summary>
	public static class QualitySettings
	{
		public static int GetQualityLevel() => PlayerPrefs.GetInt("UnityGraphicsQuality", 3);
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) {
			PlayerPrefs.SetInt("UnityGraphicsQuality", index);
			PlayerPrefs.Save();
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class DynamicGI
	{
		public static void UpdateEnvironment() {}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>The labels of the last frame's OnGUI, kept for the host to print.</summary>
	public static class GUI
	{
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
	}
}
