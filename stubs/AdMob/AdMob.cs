// Stand-in for the Android AdMob plugin, an ad service that can't be had here: it prints what it
// would show; an interstitial is loaded at once.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction();
}

public enum GoogleGender { Male }

public enum GADBannerSize { SMART_BANNER }

public static class SA_Singleton<T> where T : new()
{
	static T single;
	public static T instance { get { if (single == null) single = new T(); return single; } }
}

public class GoogleMobileAdBanner
{
	public void Show() { Engine.Log("AdMob: banner shown"); }
}

public class AndroidAdMobController
{
	readonly Dictionary<string, List<UnionAssets.FLE.EventHandlerFunction>> listeners = new Dictionary<string, List<UnionAssets.FLE.EventHandlerFunction>>();
	string interstitialId = "";

	public void Init(string bannerId) { Engine.Log("AdMob: init " + bannerId); }
	public void TagForChildDirectedTreatment(bool tag) { }
	public void SetGender(GoogleGender gender) { }
	public void AddKeyword(string keyword) { }
	/// <summary>
	/// The anchor and size are ignored, and the banner only prints when shown, whereas the plugin
	/// places a banner of the given size at the given anchor.
	/// </summary>
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner(); }
	public void SetInterstisialsUnitID(string id) { interstitialId = id; }

	public void addEventListener(string eventName, UnionAssets.FLE.EventHandlerFunction handler)
	{
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<UnionAssets.FLE.EventHandlerFunction>();
		listeners[eventName].Add(handler);
	}

	void Dispatch(string eventName)
	{
		if (listeners.ContainsKey(eventName)) foreach (UnionAssets.FLE.EventHandlerFunction h in listeners[eventName].ToArray()) h();
	}

	public void StartInterstitialAd() { }
	public void LoadInterstitialAd() { Engine.Log("AdMob: interstitial readied " + interstitialId); Dispatch("on_interstitial_ad_loaded"); }
	public void ShowInterstitialAd() { Engine.Log("AdMob: interstitial shown"); Dispatch("on_interstitial_ad_opened"); }
}
