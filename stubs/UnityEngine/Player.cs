// Stand-in for Unity's player services (UnityEngine is not served by any registry): Screen,
// Application, Random, Resources, WWW, AssetBundle and Texture2D, with only what src/ calls.
// Screen and Application are set by the host. An asset bundle here is a JSON file with one entry
// per asset name, whose fields fill the asked type; a Resources asset is Resources/<path>.json
// beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor, WindowsPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android
	}

	public enum ThreadPriority {
		Low, BelowNormal, Normal, High
	}

	public static class Screen {
		public static int width = 1136;
		public static int height = 640;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string dataPath = string.Empty;
		public static string persistentDataPath = string.Empty;
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();
		// From min up to, not including, max.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public static class Resources {
		public static Object Load(string path) {
			return Load(path, typeof(GameObject));
		}
		public static Object Load(string path, Type type) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if(!File.Exists(file)) return null;
			if(type == typeof(GameObject)) return new GameObject(Path.GetFileName(path), false);
			return AssetBundle.fill(File.ReadAllText(file), type, Path.GetFileName(path));
		}
	}

	public class AssetBundle : Object {
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		private Dictionary<string, JsonElement> assets;

		internal AssetBundle(byte[] data) {
			this.assets = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(data);
		}

		public Object Load(string name, Type type) {
			JsonElement asset;
			if(this.assets == null || !this.assets.TryGetValue(name, out asset)) return null;
			return fill(asset.GetRawText(), type, name);
		}

		// Frees the bundle; the assets already loaded stay.
		public void Unload(bool unloadAllLoadedObjects) {
			this.assets = null;
		}

		internal static Object fill(string json, Type type, string name) {
			Object asset = (Object)JsonSerializer.Deserialize(json, type, options);
			asset.name = name;
			return asset;
		}
	}

	// Reads file:// from disk and http:// over HTTP when made; a coroutine that yields it
	// resumes in the next frame.
	public class WWW {
		private static readonly HttpClient http = new HttpClient();
		private readonly string url;
		private byte[] bytes;
		public readonly string error;
		public ThreadPriority threadPriority = ThreadPriority.Normal;

		public WWW(string url) {
			this.url = url;
			try {
				if(url.StartsWith("file://")) {
					this.bytes = File.ReadAllBytes(url.Substring("file://".Length));
				} else {
					this.bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
				}
			} catch(Exception e) {
				this.error = e.Message;
			}
		}

		public AssetBundle assetBundle {
			get { return this.bytes == null ? null : new AssetBundle(this.bytes); }
		}

		public Texture2D texture {
			get { return this.bytes == null ? null : new Texture2D { name = Path.GetFileNameWithoutExtension(this.url) }; }
		}

		// Frees the downloaded data.
		public void Dispose() {
			this.bytes = null;
		}
	}
}
