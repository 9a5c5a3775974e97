// Stand-in for the Unity engine's services the game's scripts call: Time, Screen, Debug, Application,
// Resources, LayerMask, PlayerPrefs, Input, WaitForSeconds, the scene manager and immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, where width and height report the
		/// current screen size.
		/// </summary>
		public const int width = 1280, height = 720;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public enum ScreenOrientation { LandscapeLeft }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	/// <summary>No asset is in this build, so every load gives null.</summary>
	public static class Resources
	{
		public static Object Load(string path) => null;
	}

	public static class LayerMask
	{
		/// <summary>
		/// Every name gives -1 here, as an undefined layer does in Unity, which gives a defined
		/// layer its index.
		/// </summary>
		public static int NameToLayer(string layerName) => -1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Saved as key=value lines in Host.PrefsFile, so they last between runs.</summary>
	public static class PlayerPrefs
	{
		static string loaded;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (loaded != Host.PrefsFile)
			{
				loaded = Host.PrefsFile;
				values = File.Exists(loaded) ? File.ReadAllLines(loaded).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return values;
		}

		public static int GetInt(string key) => Values().TryGetValue(key, out var v) ? int.Parse(v) : 0;

		public static float GetFloat(string key) => Values().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		static void Set(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(loaded, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch { public TouchPhase phase; }

	/// <summary>The host sets held keys (by name: up, down, left, right, q...), touches and acceleration.</summary>
	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		internal static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();

		internal static void NextFrame()
		{
			before = now;
			now = new HashSet<string>(held);
		}

		static string Name(KeyCode key) => key.ToString().Replace("Arrow", "").ToLowerInvariant();
		public static bool GetKey(KeyCode key) => now.Contains(Name(key));
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
		public static bool GetKeyDown(string name) => now.Contains(name) && !before.Contains(name);
		public static bool GetKeyUp(KeyCode key) => before.Contains(Name(key)) && !now.Contains(Name(key));
	}

	public static class GUI
	{
		/// <summary>
		/// Records the label's text in Host.Drawn instead of drawing it, with line breaks turned
		/// into spaces.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add("label " + text.Replace("\n", " "));
		public static void DrawTexture(Rect position, Texture2D image) => Host.Drawn.Add("texture " + image?.name);
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => Host.Drawn.Add("rotated " + angle.ToString("0.#"));
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>As in Unity, the scene is loaded at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
	}
}
