// Stand-ins for the ad services: AdMob's plugin (AdmobAd), Unity Ads
// (UnityEngine.Advertisements.Advertisement) and StartApp's back-button plugin (StartApp.StartAppWrapper).
// No ad is ever ready or shown; the calls are recorded.
using System.Collections.Generic;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public readonly List<string> Calls = new List<string>();
	public static AdmobAd Instance() => instance;
	public void LoadInterstitialAd() => Calls.Add("LoadInterstitialAd");
	public void LoadInterstitialAd(bool hide) => Calls.Add("LoadInterstitialAd");
	public void ShowInterstitialAd() => Calls.Add("ShowInterstitialAd");
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static readonly List<string> Calls = new List<string>();
		public static void Initialize(string gameId) => Calls.Add("Initialize");
		public static bool IsReady() => false;
		public static void Show() => Calls.Add("Show");
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { }
		/// <summary>Shows no ad on the back key, so the caller handles it.</summary>
		public static bool onBackPressed(string gameObjectName) => false;
	}
}
