// Stand-in for the Google Play games services plug-in, a sign-in service that is not rebuilt:
// connecting succeeds at once, and the leaderboard and achievement screens are printed.
using System;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public static class GooglePlayConnection
{
	public static GPConnectionState state { get; internal set; }

	public static void Connect() { state = GPConnectionState.STATE_CONNECTED; }
	public static void Disconnect() { state = GPConnectionState.STATE_DISCONNECTED; }
}

public static class GooglePlayManager
{
	public static void ShowLeaderBoardsUI() { Show("leaderboards"); }
	public static void ShowAchievementsUI() { Show("achievements"); }

	static void Show(string screen)
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) throw new InvalidOperationException("Google Play games services: not connected");
		Console.WriteLine("Google Play games services: " + screen);
	}
}
