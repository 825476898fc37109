// Stands in for the game's server (https://api.example/api/... and https://assets.example/amoebas/prod/...):
// a small HTTP server on 127.0.0.1 (System.Net.HttpListener) that keeps what it is sent, in memory, and answers from it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
	public static class Server
	{
		public class Score
		{
			public string id;
			public string username;
			public int value;
		}

		static readonly object gate = new object();
		static HttpListener listener;
		static readonly Dictionary<string, Dictionary<string, string>> profiles = new Dictionary<string, Dictionary<string, string>>();
		static readonly Dictionary<string, int> evoPoints = new Dictionary<string, int>();
		static readonly Dictionary<int, List<Score>> scores = new Dictionary<int, List<Score>>();

		// Starts an empty server on 127.0.0.1 (a free port when port is 0) and returns its base URL.
		public static string Start(int port = 0)
		{
			Stop();
			if(port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			lock(gate)
			{
				profiles.Clear();
				evoPoints.Clear();
				scores.Clear();
			}
			listener = new HttpListener();
			string url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(url + "/");
			listener.Start();
			HttpListener mine = listener;
			new Thread(() => Serve(mine)) { IsBackground = true, Name = "GameServer" }.Start();
			return url;
		}

		public static void Stop()
		{
			if(listener == null)
				return;
			listener.Close();
			listener = null;
		}

		// Evo points waiting for a device id; LoadEvoPoints.php hands them out once.
		public static void AddEvoPoints(string id, int points)
		{
			lock(gate)
			{
				evoPoints.TryGetValue(id, out int have);
				evoPoints[id] = have + points;
			}
		}

		// The hidden profiles made so far: device id -> the fields it was sent with.
		public static Dictionary<string, Dictionary<string, string>> GetProfiles()
		{
			lock(gate)
				return profiles.ToDictionary(p => p.Key, p => new Dictionary<string, string>(p.Value));
		}

		// One list's scores, best first.
		public static List<Score> GetScores(int list)
		{
			lock(gate)
				return Sorted(list).ToList();
		}

		static IEnumerable<Score> Sorted(int list)
		{
			return scores.TryGetValue(list, out List<Score> l) ? l.OrderByDescending(s => s.value) : Enumerable.Empty<Score>();
		}

		static void Serve(HttpListener l)
		{
			while(l.IsListening)
			{
				HttpListenerContext c;
				try { c = l.GetContext(); }
				catch(Exception) { return; }
				try { Answer(c); }
				catch(Exception e) { Reply(c, 500, e.Message); }
			}
		}

		static void Answer(HttpListenerContext c)
		{
			NameValueCollection f = HttpUtility.ParseQueryString(c.Request.Url.Query);
			if(c.Request.HasEntityBody)
				using(StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8))
					f.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
			string id = f["id"];
			lock(gate)
			{
				switch(c.Request.Url.AbsolutePath)
				{
				case "/amoebas/prod/AABundleVersion.txt":
					// The published data-bundle version.
					Reply(c, 200, JsonSerializer.Serialize(new { version = 1 }));
					return;
				case "/api/CreateHiddenProfile.php":
					if(string.IsNullOrEmpty(id)) { Reply(c, 400, "missing id"); return; }
					bool bNew = !profiles.ContainsKey(id);
					profiles[id] = f.AllKeys.Where(k => k != null).ToDictionary(k => k, k => f[k]);
					Reply(c, 200, bNew ? "created" : "exists");
					return;
				case "/api/SubmitScore.php":
					// One score per device on each list; a new submission replaces the device's old one.
					if(string.IsNullOrEmpty(id) || !int.TryParse(f["list"], out int nList) || !int.TryParse(f["score"], out int nScore)) { Reply(c, 400, "needs id, list and score"); return; }
					if(!scores.TryGetValue(nList, out List<Score> l)) scores[nList] = l = new List<Score>();
					l.RemoveAll(s => s.id == id);
					l.Add(new Score { id = id, username = f["name"] ?? "", value = nScore });
					Reply(c, 200, "saved");
					return;
				case "/api/GetScores.php":
					// The top "count" scores from "offset" down; data holds each score's place in the list.
					if(!int.TryParse(f["list"], out nList) || !int.TryParse(f["count"], out int nCount) || !int.TryParse(f["offset"], out int nOffset)) { Reply(c, 400, "needs list, count and offset"); return; }
					var page = Sorted(nList).Skip(nOffset).Take(nCount).Select((s, i) => new { username = s.username, value = s.value, data = (nOffset + i + 1).ToString() });
					Reply(c, 200, JsonSerializer.Serialize(new { scores = page }));
					return;
				case "/api/LoadEvoPoints.php":
					if(string.IsNullOrEmpty(id)) { Reply(c, 400, "missing id"); return; }
					evoPoints.TryGetValue(id, out int points);
					evoPoints.Remove(id);
					Reply(c, 200, points.ToString());
					return;
				case "/api/AddEvoPoints.php":
					// Stands in for the offer network crediting a device (id, points) for the game to poll.
					if(string.IsNullOrEmpty(id) || !int.TryParse(f["points"], out points)) { Reply(c, 400, "needs id and points"); return; }
					AddEvoPoints(id, points);
					Reply(c, 200, "added");
					return;
				}
			}
			Reply(c, 404, "not found");
		}

		static void Reply(HttpListenerContext c, int status, string text)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			c.Response.StatusCode = status;
			c.Response.ContentType = "text/plain; charset=utf-8";
			c.Response.ContentLength64 = body.Length;
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}
}
