// Stands in for the web request helper the game calls (HttpRequest / HttpError): a real HTTP request with a static
// HttpClient, the data fields POSTed as form fields (a GET when there are none). Callbacks run on the main loop
// through UnityEngine.Engine.Post. GAME_SERVER_URL, when set, replaces the scheme, host and port of the URL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class HttpError
{
	public string message;

	public HttpError(string message)
	{
		this.message = message;
	}
}

public class HttpRequest
{
	static readonly HttpClient client = new HttpClient();

	string url;
	public Hashtable data = new Hashtable();

	public static HttpRequest Create(string url)
	{
		return new HttpRequest { url = url };
	}

	// Success gets the reply parsed as a JSON object; a reply that is not one goes to the error callback.
	public void Send(Action<Hashtable> success, Action<HttpError> error)
	{
		Send((string text) =>
		{
			Hashtable result = MiniJSON.JsonDecode(text) as Hashtable;
			if(result != null)
				success?.Invoke(result);
			else
				error?.Invoke(new HttpError("Reply is not a JSON object: " + text));
		}, error);
	}

	public void Send(Action<string> success, Action<HttpError> error)
	{
		string target = Redirect(url);
		List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		foreach(DictionaryEntry d in data)
			fields.Add(new KeyValuePair<string, string>(d.Key.ToString(), d.Value == null ? "" : d.Value.ToString()));
		Engine.Track(Task.Run(async () =>
		{
			try
			{
				using(HttpResponseMessage reply = fields.Count == 0 ? await client.GetAsync(target)
					: await client.PostAsync(target, new FormUrlEncodedContent(fields)))
				{
					string text = await reply.Content.ReadAsStringAsync();
					if(reply.IsSuccessStatusCode)
						Engine.Post(() => success?.Invoke(text));
					else
						Engine.Post(() => error?.Invoke(new HttpError("HTTP " + (int)reply.StatusCode + " " + reply.ReasonPhrase + " from " + target)));
				}
			}
			catch(Exception e)
			{
				Engine.Post(() => error?.Invoke(new HttpError(e.Message)));
			}
		}));
	}

	static string Redirect(string url)
	{
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if(string.IsNullOrEmpty(server))
			return url;
		Uri to = new Uri(server);
		UriBuilder b = new UriBuilder(url) { Scheme = to.Scheme, Host = to.Host, Port = to.Port };
		return b.Uri.ToString();
	}
}
