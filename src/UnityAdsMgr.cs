using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads: the handlers registered before showing run once when the ad ends.
/// </summary>
public class UnityAdsMgr : SingleTon<UnityAdsMgr>
{
	private EventDelegate.Callback m_on_rewarded;
	private EventDelegate.Callback m_on_finished;

	public void RegisterHandler(EventDelegate.Callback on_rewarded, EventDelegate.Callback on_finished)
	{
		m_on_rewarded = on_rewarded;
		m_on_finished = on_finished;
	}

	public void ShowRewardedVideoAd()
	{
		if (!Advertisement.IsReady())
		{
			Debug.LogWarning("UnityAdsMgr: no video ad ready.");
			HandleShowResult(ShowResult.Failed);
			return;
		}

		ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}

	private void HandleShowResult(ShowResult result)
	{
		// Taken first, so handlers run once and a later ad does not run them again.
		EventDelegate.Callback on_rewarded = m_on_rewarded;
		EventDelegate.Callback on_finished = m_on_finished;
		m_on_rewarded = null;
		m_on_finished = null;

		if (result == ShowResult.Finished && on_rewarded != null)
		{
			on_rewarded();
		}
		if (on_finished != null)
		{
			on_finished();
		}
	}
}
