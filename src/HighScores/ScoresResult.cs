using System.Collections;
using System.Collections.Generic;

namespace Obderex.HighScores
{
	/// <summary>
	/// One page of a high-score list, read from a reply whose "scores" holds one table per score.
	/// </summary>
	public class ScoresResult
	{
		public List<ScoreData> scores = new List<ScoreData>();

		public ScoresResult(Hashtable theReply)
		{
			ArrayList theRows = (theReply == null) ? null : theReply["scores"] as ArrayList;
			if (theRows == null)
			{
				return;
			}
			foreach (Hashtable theRow in theRows)
			{
				scores.Add(new ScoreData(theRow));
			}
		}
	}
}
