/*
 * Holds one forum link string in a serializable data class.
 */
using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class ForumLink: BasicClone
{
	public string sForumLink;
};
