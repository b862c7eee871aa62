// A plain stand-in for the share plug-in: there is no social network here, so it prints what
// would be shared.
using System;

public static class SocialNetworks
{
	public static void ShareURL (string title, string url)
	{
		Console.WriteLine ("share \"" + title + "\" " + url);
	}
}
