/*
 * Leaderboards and achievements open only while Google Play services report a connected state;
 * otherwise a warning is logged and nothing opens. Connect runs only from the disconnected state,
 * and disconnect from any other state. The rate and social pages open the text that LocaleMgr
 * gives for their keys in the player's language.
 */
using UnityEngine;

/// <summary>
/// Google Play games services, and the game's rate and social pages.
/// </summary>
public class PlatformMgr : SingleTon<PlatformMgr>
{
	public bool AosIsGPlaySvcConnected()
	{
		return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
	}

	public void AosGPlaySvcConnect()
	{
		// Any state other than disconnected, including connected, skips the call.
		if (GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED)
		{
			GooglePlayConnection.Connect();
		}
	}

	public void AosGPlaySvcDisconnect()
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_DISCONNECTED)
		{
			GooglePlayConnection.Disconnect();
		}
	}

	public void ShowLeaderBoard()
	{
		if (!AosIsGPlaySvcConnected())
		{
			Debug.LogWarning("PlatformMgr: leaderboards need a Google Play connection.");
			return;
		}
		GooglePlayManager.ShowLeaderBoardsUI();
	}

	public void ShowAchievement()
	{
		if (!AosIsGPlaySvcConnected())
		{
			Debug.LogWarning("PlatformMgr: achievements need a Google Play connection.");
			return;
		}
		GooglePlayManager.ShowAchievementsUI();
	}

	public void GotoRatePage()
	{
		Application.OpenURL(SingleTon<LocaleMgr>.inst.Get("RATE_URL"));
	}

	public void GotoFacebookLikePage()
	{
		Application.OpenURL(SingleTon<LocaleMgr>.inst.Get("FACEBOOK_LIKE_URL"));
	}

	public void GotoTwitterFollow()
	{
		Application.OpenURL(SingleTon<LocaleMgr>.inst.Get("TWITTER_FOLLOW_URL"));
	}
}
