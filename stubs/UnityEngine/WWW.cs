// Stands in for the engine's WWW: a real HTTP GET on a background task, whose result lands on the main loop (through
// Engine.Post). A coroutine that yields it waits until isDone. GAME_SERVER_URL, when set, takes the place of the
// scheme and host of every URL. Engine asset bundles cannot be read: assetBundle is always null.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		public readonly string url;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public AssetBundle assetBundle { get { return null; } }

		public WWW(string url)
		{
			this.url = url;
			Engine.Track(Get(Redirect(url)));
		}

		// The stand-in keeps no cache: every call downloads.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		async Task Get(string address)
		{
			string failure = null;
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(address))
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { failure = e.Message; }
			Engine.Post(() => { error = failure; isDone = true; });
		}

		// http(s)://host[:port]/path?query goes to GAME_SERVER_URL/path?query when that is set.
		internal static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			Uri uri;
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Scheme.StartsWith("http")) return url;
			return server.TrimEnd('/') + uri.PathAndQuery;
		}
	}
}
