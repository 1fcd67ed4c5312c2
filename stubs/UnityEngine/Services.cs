// Stand-in for the engine's services: Debug (log lines through a settable sink), PlayerPrefs (a JSON file),
// Resources (text data shipped beside the program, a blank texture for art), Social (Game Center scores),
// SystemInfo, iPhone.generation, the engine's enums (DeviceType, iPhoneGeneration, SystemLanguage) and
// the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Where log lines go (default Console.WriteLine); set it to capture them, or null to silence.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object message) { Output?.Invoke(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Output?.Invoke("Error: " + message); }
	}

	/// <summary>Kept in prefs.json in the folder named by the environment variable PLAYERPREFS_DIR (default
	/// ~/.local/share/climber-prefs). Every Set writes the file through, so a new process reads the values.</summary>
	public static class PlayerPrefs
	{
		class Data
		{
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Data data;
		static string loadedFrom;

		public static string Folder
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "climber-prefs") : dir;
			}
		}
		static string FilePath { get { return Path.Combine(Folder, "prefs.json"); } }
		static Data D
		{
			get
			{
				string p = FilePath;
				if (data == null || p != loadedFrom)
				{
					loadedFrom = p;
					data = File.Exists(p) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(p), options) : new Data();
				}
				return data;
			}
		}
		public static void Save() { Data d = D; Directory.CreateDirectory(Folder); File.WriteAllText(FilePath, JsonSerializer.Serialize(d, options)); }

		static void Set<T>(Dictionary<string, T> table, string key, T value)
		{
			Data d = D;
			d.floats.Remove(key); d.strings.Remove(key);
			table[key] = value;
			Save();
		}
		public static void SetFloat(string key, float value) { Set(D.floats, key, value); }
		public static void SetString(string key, string value) { Set(D.strings, key, value); }
		public static float GetFloat(string key, float defaultValue = 0) { return D.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return D.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void DeleteAll() { data = new Data(); loadedFrom = FilePath; Save(); }
	}

	public class TextAsset : Object
	{
		public readonly byte[] bytes;
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>A TextAsset when &lt;path&gt;.txt/.xml/.json/.bytes exists under Resources/ or data/ beside the
		/// program (AppContext.BaseDirectory); otherwise a blank Texture2D placeholder named after the asset (the
		/// game's art is not shipped). The same path gives the same object.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object o)) return o;
			foreach (string root in new[] { "Resources", "data" })
				foreach (string ext in new[] { ".txt", ".xml", ".json", ".bytes" })
				{
					string f = Path.Combine(AppContext.BaseDirectory, root, path + ext);
					if (File.Exists(f)) return loaded[path] = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
				}
			return loaded[path] = new Texture2D(2, 2) { name = Path.GetFileName(path) };
		}
	}

	public static class Social
	{
		/// <summary>Every ReportScore call, in order: (leaderboard id, score).</summary>
		public static readonly List<(string board, long score)> reportedScores = new List<(string board, long score)>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores.Add((board, score));
			callback?.Invoke(true);
		}
		public static void ShowLeaderboardUI() { Debug.Log("Social: ShowLeaderboardUI"); }
	}

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class SystemInfo
	{
		public static DeviceType deviceType { get; set; } = DeviceType.Handheld;
		/// <summary>Default: 40 hex digits derived from the machine name (stable on one machine).</summary>
		public static string deviceUniqueIdentifier { get; set; } =
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
		public static string operatingSystem { get; set; } = "iPhone OS 6.1";
	}

	public enum iPhoneGeneration
	{
		Unknown = 0, iPhone = 1, iPhone3G = 2, iPhone3GS = 3, iPodTouch1Gen = 4, iPodTouch2Gen = 5, iPodTouch3Gen = 6,
		iPad1Gen = 7, iPhone4 = 8, iPodTouch4Gen = 9, iPad2Gen = 10, iPhone4S = 11, iPad3Gen = 12, iPhone5 = 13
	}
	public static class iPhone
	{
		public static iPhoneGeneration generation { get; set; } = iPhoneGeneration.iPhone4;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string name) { menuItem = name; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
