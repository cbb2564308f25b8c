using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Facebook log in, log out and friend invites.
/// </summary>
public class PlatformFacebookMgr : SingleTon<PlatformFacebookMgr>
{
	public void Login()
	{
		if (FB.IsLoggedIn)
		{
			return;
		}
		FB.LogIn(delegate(bool b_ok) {
			Debug.Log("PlatformFacebookMgr: log in " + (b_ok ? "succeeded" : "failed"));
		});
	}

	public void Logout()
	{
		if (FB.IsLoggedIn)
		{
			FB.LogOut();
		}
	}

	/// <summary>
	/// Opens the invite window, logging in first when needed.
	/// </summary>
	public void OpenInviteWindow()
	{
		if (FB.IsLoggedIn)
		{
			Invite();
			return;
		}
		FB.LogIn(delegate(bool b_ok) {
			if (b_ok)
			{
				Invite();
			}
		});
	}

	private void Invite()
	{
		FB.AppRequest(SingleTon<LocaleMgr>.inst.Get("FACEBOOK_INVITE_MSG"), delegate(bool b_sent) {
			Debug.Log("PlatformFacebookMgr: invite " + (b_sent ? "sent" : "not sent"));
		});
	}
}
