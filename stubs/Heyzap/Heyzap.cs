// Stand-in for the ad SDK, not the SDK: it reaches no ad network. Each call writes one line to the
// console saying what it was asked to do, and does nothing else.
using System;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int flags) => Console.WriteLine("Heyzap: start " + publisherId);

	public static void showMediationTestSuite() => Console.WriteLine("Heyzap: mediation test suite");
}

public static class HZBannerAd {
	public const string POSITION_TOP = "top";
	public const string POSITION_BOTTOM = "bottom";

	public static void show(string position) => Console.WriteLine("Heyzap: banner at " + position);
}

public static class HZInterstitialAd {
	public static void show(string tag) => Console.WriteLine("Heyzap: interstitial " + tag);
}
