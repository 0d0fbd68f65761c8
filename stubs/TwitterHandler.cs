// Stand-in for the Twitter plug-in, a sign-in service not rebuilt: Login signs the player in, and a status is printed once signed in.
using System;

public class TwitterHandler
{
	public static TwitterHandler Instance = new TwitterHandler();
	bool signedIn;

	public bool isLoggedIn() { return signedIn; }
	public void Login() { signedIn = true; Console.WriteLine("[twitter] signed in"); }

	public void postStatusUpdate(string status)
	{
		if (signedIn) Console.WriteLine("[twitter] posted: " + status);
	}
}
