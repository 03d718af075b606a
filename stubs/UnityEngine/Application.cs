// Stand-in for Unity's application services: Application, Screen, Time, Input, Physics.Raycast, GUI,
// Debug, WWW, and the sign-in and leaderboard service (Social). What would leave the machine or reach
// the screen is printed on standard output instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		German,
		Italian,
		Japanese,
		Korean,
		Spanish,
		Unknown,
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Application
	{
		internal static readonly byte[] BLANK_PNG = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

		/// <summary>Set by the host; a desktop platform by default.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>PLAYER_DATA_PATH, or player-data in the temporary folder; made when missing.</summary>
		public static string persistentDataPath
		{
			get { return Folder("PLAYER_DATA_PATH", "player-data"); }
		}

		/// <summary>PLAYER_CACHE_PATH, or player-cache in the temporary folder; made when missing.</summary>
		public static string temporaryCachePath
		{
			get { return Folder("PLAYER_CACHE_PATH", "player-cache"); }
		}

		/// <summary>The program's folder, where assets/ is copied.</summary>
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}

		public static string loadedLevelName
		{
			get { return Host.loadedLevelName; }
		}

		private static string Folder(string setting, string name)
		{
			string path = Environment.GetEnvironmentVariable(setting);
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(Path.GetTempPath(), name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
		}

		/// <summary>Writes a blank PNG at persistentDataPath/filename at the end of the frame.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Host.pendingCapture = Path.Combine(persistentDataPath, filename);
		}

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
			Host.pendingLoad = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(Host.SceneName(index));
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	/// <summary>Frame time: each frame advances 0.02 s.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Set by the host.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return heldKeys.Contains(key);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>A plain hit test of the ray's point against the boxes of active, enabled colliders, the nearest first.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (var go in Host.objects)
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled || !go.activeInHierarchy)
					continue;
				Vector3 p = c.transform.position;
				float distance = p.z - ray.origin.z;
				if (distance < best && Collider.Contains(p, c.transform.localScale, ray.origin, Vector3.zero, false))
				{
					best = distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Drawn nowhere; the last colour and texture are kept.</summary>
	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>
	/// Fetches on a background thread: http and https, and jar:file://FOLDER!/ENTRY (the file
	/// FOLDER/ENTRY).
	/// </summary>
	public class WWW : IDisposable
	{
		private static readonly HttpClient CLIENT = new HttpClient();
		private int _done;

		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			Task.Run(() =>
			{
				try
				{
					bytes = Fetch(url);
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				Volatile.Write(ref _done, 1);
			});
		}

		public bool isDone
		{
			get { return Volatile.Read(ref _done) == 1; }
		}

		public string text
		{
			get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>Nothing is drawn, so the image's pixels are not kept.</summary>
		public Texture2D texture
		{
			get { return new Texture2D(0, 0); }
		}

		/// <summary>Lets go of the downloaded data.</summary>
		public void Dispose()
		{
			bytes = null;
		}

		private static byte[] Fetch(string url)
		{
			const string JAR = "jar:file://";
			if (url.StartsWith(JAR))
			{
				string[] parts = url.Substring(JAR.Length).Split(new[] { "!/" }, 2, StringSplitOptions.None);
				return File.ReadAllBytes(Path.Combine(parts[0], parts[1]));
			}
			using (HttpResponseMessage response = CLIENT.GetAsync(url).Result)
			{
				response.EnsureSuccessStatusCode();
				return response.Content.ReadAsByteArrayAsync().Result;
			}
		}

		/// <summary>Form encoding, UTF-8 by default.</summary>
		public static string EscapeURL(string s, Encoding e = null)
		{
			return System.Web.HttpUtility.UrlEncode(s, e ?? Encoding.UTF8);
		}
	}

	/// <summary>The sign-in and leaderboard service: a local player, and scores printed.</summary>
	public static class Social
	{
		public static readonly LocalPlayer localUser = new LocalPlayer();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("ReportScore " + board + " " + score);
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Signs a local player in; a test may sign it out by setting authenticated.</summary>
	public class LocalPlayer
	{
		public bool authenticated { get; set; }
		public string userName { get { return Environment.UserName; } }
		public string id { get { return "local"; } }
		public bool underage { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}
