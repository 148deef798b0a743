// Stand-in for the Unity engine (Application, PlayerPrefs, Screen, Caching, SystemInfo): not Unity's code.
// Paths point at this machine's folders; PlayerPrefs are kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum StackTraceLogType { None, ScriptOnly, Full }

	public static partial class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string s_persistent;

		/// <summary>プロジェクトの Assets フォルダー (ホスト側が設定する)</summary>
		public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string persistentDataPath
		{
			get
			{
				return s_persistent ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", companyName, productName);
			}
			set { s_persistent = value; PlayerPrefs.Reload(); }
		}
		public static string companyName { get; set; } = "DefaultCompany";
		public static string productName { get; set; } = "Assembly-CSharp";
		public static string version { get; set; } = "1.0";
		/// <summary>
		/// This is a fixed string, unlike Unity, which reports the version of the running engine.
		/// </summary>
		public static string unityVersion { get { return "2019.4.0f1"; } }
		public static bool isQuitting { get; private set; }

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;

		internal static void RaiseLog(string message, LogType type)
		{
			// An empty stack trace is passed, unlike Unity, which passes the message's stack trace
			// to these handlers.
			logMessageReceived?.Invoke(message, string.Empty, type);
			logMessageReceivedThreaded?.Invoke(message, string.Empty, type);
		}

		public static void Quit() { Quit(0); }
		public static void Quit(int exitCode)
		{
			isQuitting = true;
			// The process keeps running after this: only isQuitting and the quitting event change,
			// unlike Unity, which closes the player.
			Debug.Log("Application.Quit(" + exitCode + ")");
			quitting?.Invoke();
		}
		/// <summary>
		/// This does nothing in this stub, so stack traces are never attached to log messages.
		/// </summary>
		public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { }
	}

	public static partial class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload() { s_values = null; }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JsonElement>()
						: new Dictionary<string, JsonElement>();
				}
				return s_values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every set writes the whole file at once, unlike Unity, which holds changes until
			// Save or quit.
			Save();
		}
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) { Save(); } }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public partial struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static partial class Screen
	{
		/// <summary>
		/// The screen size stays fixed at 1920 by 1080, and the refresh rate reported below is
		/// fixed at 60.
		/// </summary>
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static partial class Caching
	{
		public static bool ready { get { return true; } }
	}

	public static partial class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get { return Rendering.GraphicsDeviceType.Null; } }
		public static int graphicsMemorySize { get { return 0; } }
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType { Direct3D11 = 2, Null = 4, OpenGLCore = 17, Vulkan = 21, Metal = 16 }
}
