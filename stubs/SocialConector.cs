// Replacement for the SocialConnector native share-sheet plug-in: a post is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public static class SocialConector
{
	public enum ServiceType { Twitter, Facebook }

	public static readonly List<string> Posts = new List<string>();

	public static void PostMessage(ServiceType service, string message, string url)
	{
		string post = service + ": " + message + " " + url;
		Posts.Add(post);
		Host.Print("[post] " + post);
	}
}
