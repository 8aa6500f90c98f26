// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here: a
// shown video is printed and reports that it finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId) { initialized = true; Engine.Log("Unity Ads: initialized (" + appId + ")"); }
		public static bool IsReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Log("Unity Ads: video shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
