// Stand-in for the Unity 4 engine (UnityEngine): Application, PlayerPrefs kept in a file, Resources
// read from a folder, SystemInfo, Debug and WWW (file:// and http through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {

	public enum RuntimePlatform { Android = 11 }

	public static class Application {
		/// <summary>The app's data folder; the host may point it elsewhere.</summary>
		public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "persistentData");
		/// <summary>
		/// Always Android here, whatever machine runs it, unlike Unity, which reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; }
		internal static bool levelToUnload;

		/// <summary>Scenes are built by the host: this records the level and unloads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			// Unlike Unity, no scene is read: the name is recorded and every root object is
			// destroyed at the end of the frame, and the host builds the next scene's objects
			// itself.
			Debug.Log("Level loaded: " + name);
			loadedLevelName = name;
			levelToUnload = true;
		}

		/// <summary>
		/// Loads at once and returns nothing, unlike Unity, which loads in the background and
		/// returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(string levelName) { LoadLevel(levelName); }

		/// <summary>Nothing is rendered: the capture is a blank PNG of the screen's size.</summary>
		public static void CaptureScreenshot(string filename) {
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), BlankPng(Screen.width, Screen.height));
		}

		/// <summary>
		/// Unlike Unity, the program keeps running: this only sends OnApplicationQuit to each
		/// object.
		/// </summary>
		public static void Quit() {
			foreach (GameObject go in Engine.objects.ToArray()) go.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
		}

		static byte[] BlankPng(int width, int height) {
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			header.Write(BigEndian(width), 0, 4);
			header.Write(BigEndian(height), 0, 4);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				z.Write(new byte[(width * 3 + 1) * height], 0, (width * 3 + 1) * height);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length), 0, 4);
			png.Write(body, 0, body.Length);
			png.Write(BigEndian((int)~crc), 0, 4);
		}

		static byte[] BigEndian(int value) {
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}
	}

	/// <summary>Kept as JSON in persistentDataPath/PlayerPrefs.json, so the next launch reads them.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;
		static string loadedFrom;

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null || loadedFrom != File) {
					loadedFrom = File;
					prefs = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		/// <summary>
		/// Each set or delete writes the file at once, whereas Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, string value) {
			Prefs[key] = value;
			Save();
		}

		static string Get(string key, string type) {
			string value;
			return Prefs.TryGetValue(key, out value) && value.StartsWith(type) ? value.Substring(2) : null;
		}

		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static int GetInt(string key) { string v = Get(key, "i:"); return v == null ? 0 : int.Parse(v); }
		public static float GetFloat(string key) { string v = Get(key, "f:"); return v == null ? 0f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return Get(key, "s:") ?? string.Empty; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
	}

	public static class Resources {
		/// <summary>The folder that holds the app's resources, set by the host.</summary>
		public static string folder = Path.Combine(Environment.CurrentDirectory, "Resources");

		/// <summary>Reads the file of that name, whatever its extension, or gives null.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			// Always gives a Texture2D, whatever type is asked for, unlike Unity, which gives the
			// asset's own type.
			string dir = Path.GetDirectoryName(Path.Combine(folder, path));
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				return new Texture2D(System.IO.File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class SystemInfo {
		public static string deviceModel = "Stand-in Android phone";
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WWW {
		static readonly HttpClient direct = new HttpClient(new HttpClientHandler { UseProxy = false });
		static readonly Dictionary<string, HttpClient> proxied = new Dictionary<string, HttpClient>();
		readonly Task<byte[]> request;
		string failure;

		public WWW(string url) {
			if (url.StartsWith("file://")) {
				try { request = Task.FromResult(System.IO.File.ReadAllBytes(url.Substring(7))); }
				catch (Exception e) { failure = e.Message; request = Task.FromResult<byte[]>(null); }
				return;
			}
			request = Fetch(url);
		}

		/// <summary>Honours the http_proxy setting, as the phone's network would.</summary>
		async Task<byte[]> Fetch(string url) {
			try {
				using (HttpResponseMessage answer = await Client().GetAsync(url)) {
					if (!answer.IsSuccessStatusCode) failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
					return await answer.Content.ReadAsByteArrayAsync();
				}
			} catch (Exception e) {
				failure = e.Message;
				return null;
			}
		}

		static HttpClient Client() {
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(proxy)) return direct;
			lock (proxied) {
				HttpClient client;
				if (!proxied.TryGetValue(proxy, out client))
					proxied[proxy] = client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true });
				return client;
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? request.Result : null; } }
		public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return bytes == null ? null : new Texture2D(bytes); } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
