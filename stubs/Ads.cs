// Stand-ins for the ad SDKs (Unity Ads, Heyzap, Google Mobile Ads), which cannot be had here: no ad
// is ever ready or available, and each Show prints which ad the code asked for.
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
		public static bool IsReady (string placementId = null) { return false; }
		public static void Show (string placementId = null, ShowOptions options = null) { Console.WriteLine ("ad: Unity Ads " + (placementId ?? "video")); }
	}
}

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public static void Show () { Console.WriteLine ("ad: Heyzap interstitial"); }
	}

	public static class HZIncentivizedAd
	{
		public static bool IsAvailable () { return false; }
		public static void Show () { Console.WriteLine ("ad: Heyzap incentivized"); }
	}
}

// The Google Mobile Ads sample component, found on the object "google".
public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour
{
	public void ShowIntersitial () { Console.WriteLine ("ad: Google interstitial"); }
}
