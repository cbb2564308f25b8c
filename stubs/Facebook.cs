// Stand-in for the Facebook SDK, a sign-in service that is not rebuilt: logging in succeeds at
// once, and the invite window is printed.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get; internal set; }

		public static void LogIn(Action<bool> on_result)
		{
			IsLoggedIn = true;
			Console.WriteLine("Facebook: logged in");
			if (on_result != null) on_result(true);
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			Console.WriteLine("Facebook: logged out");
		}

		public static void AppRequest(string message, Action<bool> on_result)
		{
			Console.WriteLine("Facebook: invite window: " + message);
			if (on_result != null) on_result(IsLoggedIn);
		}
	}
}
