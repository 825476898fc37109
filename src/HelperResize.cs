using System.Text;

/// <summary>
/// Fits text to a TextMesh: cuts it to a length, then wraps it at word boundaries.
/// </summary>
public class HelperResize
{
	/// <summary>
	/// Cuts sText to nMaxLength characters and breaks lines so that none is longer than
	/// nLineLength, keeping the line breaks already in the text. A word longer than a line stays
	/// whole on its own line.
	/// </summary>
	public static string TruncateAndInsertNewLine(string sText, int nMaxLength, int nLineLength)
	{
		if (string.IsNullOrEmpty(sText))
		{
			return sText;
		}
		if (sText.Length > nMaxLength)
		{
			sText = sText.Substring(0, nMaxLength);
		}

		StringBuilder theResult = new StringBuilder();
		string[] theLines = sText.Split('\n');
		for (int i = 0; i < theLines.Length; ++i)
		{
			if (i > 0)
			{
				theResult.Append('\n');
			}
			int nLineUsed = 0;
			foreach (string sWord in theLines[i].Split(' '))
			{
				if (nLineUsed > 0 && nLineUsed + 1 + sWord.Length > nLineLength)
				{
					theResult.Append('\n');
					nLineUsed = 0;
				}
				else if (nLineUsed > 0)
				{
					theResult.Append(' ');
					nLineUsed++;
				}
				theResult.Append(sWord);
				nLineUsed += sWord.Length;
			}
		}
		return theResult.ToString();
	}
}
