// Stand-in for the Heyzap and Unity Ads SDKs: no ad network is reached. Each is ready once it is
// started, and showing an ad prints one line.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 1;
		internal static bool started;

		public static void Start(string publisherId, int flags)
		{
			started = true;
		}
	}

	public static class HZInterstitialAd
	{
		public static bool IsAvailable()
		{
			return HeyzapAds.started;
		}

		public static void Show()
		{
			Console.WriteLine("Heyzap: interstitial shown");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show()
		{
			Console.WriteLine("Unity Ads: ad shown");
		}
	}
}
