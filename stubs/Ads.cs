// Stand-ins for the ad SDKs (Google Mobile Ads, Chartboost, Unity Ads), which can't be had here:
// only the members the scripts call. An ad is ready once it was loaded, cached or initialized;
// showing one prints a line naming it. Nothing is fetched and nothing pays.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }

	public enum AdPosition { TopLeft }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string id;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }

		public void LoadAd(AdRequest request) { Console.WriteLine("Ad: AdMob banner " + id + " shown"); }

		public void Destroy() { }
	}

	public class InterstitialAd
	{
		readonly string id;
		bool loaded;

		public InterstitialAd(string adUnitId) { id = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		public void Show() { Console.WriteLine("Ad: AdMob interstitial " + id + " shown"); }

		public void Destroy() { loaded = false; }
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		static bool cached;

		public static void cacheInterstitial(CBLocation location) { cached = true; }

		public static void showInterstitial(CBLocation location)
		{
			if (cached) Console.WriteLine("Ad: Chartboost interstitial " + location + " shown");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;

		public static void Initialize(string id) { gameId = id; }

		public static bool IsReady() { return gameId != null; }

		public static void Show() { Console.WriteLine("Ad: Unity Ads video " + gameId + " shown"); }
	}
}
