// Stand-in for the Unity engine's value types and services: Vector3, Quaternion, Time, Random,
// Debug, Screen, Input, Application, Resources, PlayerPrefs, JsonUtility, GUILayout, LayerMask,
// and the CharacterController, Animation and audio components, as far as the game uses them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-9f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	public static class Time
	{
		/// <summary>Game time advances by this much each frame.</summary>
		public const float frameStep = 1f / 30f;
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at one thirtieth of a second per frame in this stub; Unity's deltaTime is the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return frameStep; } }
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { None, Backspace = 8, Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

		/// <summary>True in the frame after the player pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

	public static class Application
	{
		static string s_dataPath;
		static string s_persistentDataPath;

		/// <summary>The build output folder, unless a test points it elsewhere.</summary>
		public static string dataPath
		{
			get { return s_dataPath ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); }
			set { s_dataPath = value; }
		}

		public static string persistentDataPath
		{
			get { return s_persistentDataPath ?? Path.Combine(dataPath, "persistent"); }
			set { s_persistentDataPath = value; }
		}

		/// <summary>
		/// Always Android in this stub, whatever the host; Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo ci = CultureInfo.CurrentCulture;
				switch (ci.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh":
						return ci.Name.Contains("Hant") || ci.Name.EndsWith("TW") || ci.Name.EndsWith("HK")
							? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>Sends OnApplicationQuit to the active scripts and ends the player loop.</summary>
		public static void Quit()
		{
			foreach (Behaviour b in World.ActiveBehaviours()) World.Call(b, "OnApplicationQuit");
			Player.quit = true;
		}

		/// <summary>
		/// Prints the URL on standard output instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		/// <summary>
		/// Stand-in only: what Unity would find under a Resources folder. A GameObject registered
		/// here is a prefab: it leaves the scene and its scripts never run.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go)
			{
				if (go.transform.parent != null) go.transform.SetParent(null, false);
				World.s_roots.Remove(go);
				go.m_asset = true;
				go.m_activeSelf = true;
			}
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			s_assets[path] = asset;
		}

		internal static void Clear() { s_assets.Clear(); }

		public static Object Load(string path)
		{
			s_assets.TryGetValue(path, out Object asset);
			return asset;
		}

		// Nothing is held in memory apart from the registry, so there is nothing to free.
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_prefs;
		static string s_file;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_prefs == null || s_file != FilePath)
				{
					s_file = FilePath;
					s_prefs = File.Exists(s_file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_file))
						: new Dictionary<string, string>();
				}
				return s_prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>
		/// Writes the file on every change here; Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_options); }
	}

	public static class GUILayout
	{
		internal static readonly List<string> s_labels = new List<string>();

		public static void BeginVertical() { }
		public static void EndVertical() { }
		/// <summary>
		/// Only records the text in s_labels; nothing is drawn, unlike Unity.
		/// </summary>
		public static void Label(string text) { s_labels.Add(text); }
	}

	public static class LayerMask
	{
		static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>Unity's built-in layers, then each new name takes the next user layer.</summary>
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added as a new layer here; Unity returns -1 for a name with no
			// layer.
			int i = s_layers.IndexOf(layerName);
			if (i < 0)
			{
				s_layers.Add(layerName);
				i = s_layers.Count - 1;
			}
			return i;
		}
	}

	public class CharacterController : Behaviour { }

	public class Animation : Behaviour
	{
		string m_playing;

		public bool Play(string animation)
		{
			m_playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return enabled && m_playing == name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float m_start = -1f;

		/// <summary>The clip plays from delay seconds of game time on, until stopped.</summary>
		public void PlayDelayed(float delay) { m_start = Time.time + delay; }
		public void Play() { PlayDelayed(0f); }
		public void Stop() { m_start = -1f; }
		/// <summary>
		/// Stays true until Stop, however long the clip is; Unity stops when the clip ends.
		/// </summary>
		public bool isPlaying { get { return clip != null && m_start >= 0f && Time.time + 1e-4f >= m_start; } }
	}
}
