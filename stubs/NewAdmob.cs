/*
 * Stand-in for the ad service: it shows no ad. Each call writes one line to the engine's log
 * saying what was asked; an interstitial counts as loaded once InterstitialStart was called.
 */
using UnityEngine;

namespace NewAdmob
{
	public static class Admob
	{
		static bool loaded;

		public static void BannerStart(string id) { Engine.Log("ad banner " + id); }
		public static void InterstitialStart(string id) { loaded = true; Engine.Log("ad interstitial " + id); }
		public static void ShowInterstitial() { Engine.Log("ad show interstitial"); }
		public static void ShowExitInterstitial() { Engine.Log("ad show exit interstitial"); }

		public static class Interstitial
		{
			public static bool IsLoaded() { return loaded; }
		}
	}
}
