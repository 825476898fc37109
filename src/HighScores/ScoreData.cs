using System;
using System.Collections;

namespace Obderex.HighScores
{
	/// <summary>
	/// One score of a list: the player's name, the value and the server's extra data text.
	/// </summary>
	public class ScoreData
	{
		public string username;
		public int value;
		public string data;

		public ScoreData(Hashtable theRow)
		{
			username = Convert.ToString(theRow["username"]);
			value = Convert.ToInt32(theRow["value"]);
			data = Convert.ToString(theRow["data"]);
		}
	}
}
