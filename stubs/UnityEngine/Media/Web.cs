// Stand-in for the Unity engine's WWW (a real HTTP GET, honouring HTTP_PROXY, on a background task, or a file:// read at once),
// AssetBundle, Caching and Handheld (a full-screen movie is recorded as "movie: FILE" for the host's `show`).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class WWW : CustomYieldInstruction {
		readonly string address;
		readonly bool asBundle;
		readonly string cacheKey;
		volatile bool done;
		volatile float got;
		byte[] data;
		string err;
		AssetBundle bundle;

		public WWW(string url) : this(url, false, 0) {}
		WWW(string url, bool asBundle, int version) {
			address = url;
			this.asBundle = asBundle;
			cacheKey = url + "#" + version;
			byte[] cached;
			if (asBundle && Caching.store.TryGetValue(cacheKey, out cached)) { data = cached; done = true; }
			// A local file is read at once, so a yield on it ends the next frame however fast frames run.
			else if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) Fetch().Wait();
			else Task.Run(Fetch);
		}
		// The same request, kept by version: a version already loaded comes from memory at once.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true, version); }

		public string url { get { return address; } }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : got; } }
		// Null on success; else the HTTP status ("404 Not Found") or the failure's message.
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text {
			get {
				string s = Encoding.UTF8.GetString(bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		// From LoadFromCacheOrDownload only: a bundle named after the file once it was read.
		public AssetBundle assetBundle {
			get {
				if (bundle == null && asBundle && done && err == null) {
					bundle = new AssetBundle();
					bundle.name = Path.GetFileName(Uri.TryCreate(address, UriKind.Absolute, out Uri u) ? u.LocalPath : address);
				}
				return bundle;
			}
		}
		public override bool keepWaiting { get { return !done; } }

		async Task Fetch() {
			try {
				Uri u = new Uri(address);
				if (u.IsFile) data = await File.ReadAllBytesAsync(u.LocalPath);
				else {
					using (HttpClient http = new HttpClient(Handler(u)) { Timeout = TimeSpan.FromSeconds(30) })
					using (HttpResponseMessage r = await http.GetAsync(u, HttpCompletionOption.ResponseHeadersRead)) {
						long total = r.Content.Headers.ContentLength ?? -1;
						MemoryStream ms = new MemoryStream();
						using (Stream s = await r.Content.ReadAsStreamAsync()) {
							byte[] buf = new byte[16384];
							int n;
							while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0) {
								ms.Write(buf, 0, n);
								if (total > 0) got = Math.Min(0.99f, (float)ms.Length / total);
							}
						}
						data = ms.ToArray();
						if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				if (asBundle && err == null) Caching.store[cacheKey] = data;
			} catch (Exception e) {
				err = (e.InnerException != null && !(e is TaskCanceledException) ? e.InnerException : e).Message;
			}
			done = true;
		}

		// The proxy is read from the environment at each request (http_proxy/HTTP_PROXY, https_proxy, all_proxy, no_proxy).
		static HttpClientHandler Handler(Uri u) {
			HttpClientHandler h = new HttpClientHandler { UseProxy = true };
			string p = Env(u.Scheme == "https" ? "https_proxy" : "http_proxy") ?? Env("all_proxy");
			if (string.IsNullOrEmpty(p)) return h;
			string no = Env("no_proxy");
			if (no != null)
				foreach (string entry in no.Split(',')) {
					string d = entry.Trim().TrimStart('*').TrimStart('.');
					if (d == "*" || (d.Length > 0 && (u.Host == d || u.Host.EndsWith("." + d)))) { h.UseProxy = false; return h; }
				}
			h.Proxy = new WebProxy(p.Contains("://") ? p : "http://" + p);
			return h;
		}
		static string Env(string name) {
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? Environment.GetEnvironmentVariable(name.ToUpperInvariant()) : v;
		}
	}

	public class AssetBundle : Object {}

	public static class Caching {
		internal static readonly System.Collections.Concurrent.ConcurrentDictionary<string, byte[]> store = new System.Collections.Concurrent.ConcurrentDictionary<string, byte[]>();
		// The free space of the disk that holds Application.persistentDataPath.
		public static long maximumAvailableDiskSpace {
			get {
				string path = Path.GetFullPath(Application.persistentDataPath);
				DriveInfo best = null;
				foreach (DriveInfo d in DriveInfo.GetDrives())
					if (path.StartsWith(d.RootDirectory.FullName) && (best == null || d.RootDirectory.FullName.Length > best.RootDirectory.FullName.Length)) best = d;
				try { return best != null ? best.AvailableFreeSpace : 0L; } catch (IOException) { return 0L; }
			}
		}
		public static bool IsVersionCached(string url, int version) { return store.ContainsKey(url + "#" + version); }
	}

	public enum FullScreenMovieControlMode { CancelOnInput = 2, Hidden = 3 }

	public static class Handheld {
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) {
			Engine.Report("movie: " + path);
			return true;
		}
	}
}
