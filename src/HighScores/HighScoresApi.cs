using System.Collections;

namespace Obderex.HighScores
{
	/// <summary>
	/// The game server's high-score lists. Each list has an id and keeps one named score per
	/// device; the server returns a list's scores highest first.
	/// </summary>
	public class HighScoresApi
	{
		public delegate void ScoreSubmitted();
		public delegate void ScoreSubmittedError();
		public delegate void ScoresLoaded(ScoresResult theResult);
		public delegate void ScoresError();

		private const string sApiRoot = "https://api.example/api/";

		/// <summary>
		/// Sets the device's score on the list, under the given name.
		/// </summary>
		public static void SubmitScore(int nListId, string sDeviceId, string sUserName, int nScore, ScoreSubmitted onSubmitted, ScoreSubmittedError onError)
		{
			HttpRequest r = HttpRequest.Create(sApiRoot + "SubmitScore.php");
			r.data.Add("list", nListId);
			r.data.Add("id", sDeviceId);
			r.data.Add("name", sUserName);
			r.data.Add("score", nScore);
			r.Send(
				delegate(string sReply) { if (onSubmitted != null) onSubmitted(); },
				delegate(HttpError e) { if (onError != null) onError(); });
		}

		/// <summary>
		/// Loads nCount scores of the list, starting nOffset places below the top.
		/// </summary>
		public static void GetScores(int nListId, int nCount, int nOffset, ScoresLoaded onLoaded, ScoresError onError)
		{
			HttpRequest r = HttpRequest.Create(sApiRoot + "GetScores.php");
			r.data.Add("list", nListId);
			r.data.Add("count", nCount);
			r.data.Add("offset", nOffset);
			r.Send(
				delegate(Hashtable theReply) { if (onLoaded != null) onLoaded(new ScoresResult(theReply)); },
				delegate(HttpError e) { if (onError != null) onError(); });
		}
	}
}
