// Stand-in for the phone's share-sheet plug-in: prints what would be posted.
using System;

public static class SocialConector
{
	public enum ServiceType
	{
		twitter,
		facebook,
		line,
	}

	public static void PostMessage(ServiceType type, string text, string url, string imagePath)
	{
		Console.WriteLine("PostMessage " + type + " text=" + text + " url=" + url + " image=" + imagePath);
	}
}
