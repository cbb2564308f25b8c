// Stand-in for Unity Ads, an ad service that is not rebuilt: a rewarded video is printed and
// reported as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			System.Console.WriteLine("Unity Ads: " + placementId + " watched to the end");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
