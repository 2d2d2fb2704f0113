/*
 * Stand-in for the engine's services: Time, Input (set by host/ for each frame), Screen (a fixed
 * small size), Application (on Android, offline; Quit ends the run; a screenshot is a blank PNG),
 * PlayerPrefs (kept in a file under Application.persistentDataPath), Debug, Resources (blank
 * sprites: the game's art is missing), SceneManager, yield instructions and attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at a sixtieth of a second times timeScale, unlike Unity, where it follows the real
		/// length of each frame.
		/// </summary>
		public static float deltaTime { get { return World.FrameTime * timeScale; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool held, released;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool anyKey { get { return held || keysDown.Count > 0; } }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// Set by host/: the state lasts until it changes; a release, a key press and touches last one frame.
		public static void Press(Vector3 position) { held = true; mousePosition = position; }
		public static void Release() { released = held; held = false; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetTouch(TouchPhase phase, Vector2 position) { touches = new[] { new Touch { phase = phase, position = position } }; }

		internal static void EndFrame()
		{
			released = false;
			keysDown.Clear();
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here, unlike Unity, which reports the real window or display size.
		/// </summary>
		public const int width = 320, height = 180;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static int targetFrameRate;
		public static string version = "1.0";
		/// <summary>
		/// A settable field here, unlike Unity's read-only property; PlayerPrefs below reloads its
		/// file whenever this path changes.
		/// </summary>
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".drift");

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			World.QuitRequested = true;
		}

		// Writes a blank greyscale PNG of superSize times the screen.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int w = Screen.width * superSize, h = Screen.height * superSize;
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				for (int row = 0; row < h; row++) z.Write(new byte[w + 1]);
			var header = new MemoryStream();
			foreach (int v in new[] { w, h }) header.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
			header.Write(new byte[] { 8, 0, 0, 0, 0 });
			Directory.CreateDirectory(persistentDataPath);
			using (var file = File.Create(Path.Combine(persistentDataPath, filename)))
			{
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(file, "IHDR", header.ToArray());
				Chunk(file, "IDAT", pixels.ToArray());
				Chunk(file, "IEND", new byte[0]);
			}
		}

		static void Chunk(Stream file, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			crc = ~crc;
			file.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length });
			file.Write(body);
			file.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
		}
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
				}
				return store;
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		/// <summary>
		/// Each set writes the whole file at once, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Data.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Resources
	{
		/// <summary>
		/// Gives a new named sprite for any path and type, unlike Unity, which gives null when
		/// nothing is found at the path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { return new Sprite { name = path }; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, unlike Unity, which adds the required component when the script is
		/// added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { World.LoadScene(sceneName); }
	}
}
