// Stand-in for the Facebook and Twitter sharing plug-ins: login answers at once for the local player, and a post prints its message.
using System;

public static class Facebook
{
	private static int posts;

	public static void Login(Action onLogin)
	{
		Console.WriteLine("Facebook: logged in");
		onLogin();
	}

	/// <summary>
	/// onPosted gets the post's address.
	/// </summary>
	public static void PostMessage(string message, Action<string> onPosted)
	{
		posts++;
		Console.WriteLine("Facebook: posted \"" + message + "\"");
		onPosted("local/posts/" + posts);
	}
}

public static class Twitter
{
	public static void Login(Action onLogin)
	{
		Console.WriteLine("Twitter: logged in");
		onLogin();
	}

	public static void PostTweet(string text, Action onPosted)
	{
		Console.WriteLine("Twitter: tweeted \"" + text + "\"");
		onPosted();
	}
}
