// Stand-in for the Heyzap ad SDK: an ad service, not rebuilt; each call prints one line.
using UnityEngine;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start (int flags) {
		Engine.print("HeyzapAds.start(" + flags + ")");
	}
}

public static class HZInterstitialAd {
	public static void show (string tag) {
		Engine.print("HZInterstitialAd.show(" + tag + ")");
	}
}
