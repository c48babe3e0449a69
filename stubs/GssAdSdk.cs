// Stand-in for the GssAdSdk ad SDK: no ad network here, so each call only prints itself and its arguments,
// and the network handler reports a failed network call at Awake.
using System;
using UnityEngine;

namespace GssAdSdk
{
	public static class TenlogixAds
	{
		public const int BannerTopLeftPosition = 0;
		static void Say(string call) { Console.WriteLine("TenlogixAds." + call); }
		public static void logScreen(string screen) { Say("logScreen(" + screen + ")"); }
		public static void getBanner(string place, int position, bool show) { Say("getBanner(" + place + ", " + position + ", " + show + ")"); }
		public static void getInterestitial(string place) { Say("getInterestitial(" + place + ")"); }
		public static void destroyBanners() { Say("destroyBanners()"); }
		public static void removeAllAds() { Say("removeAllAds()"); }
		public static void init(string data) { Say("init(" + (data ?? "null") + ")"); }
		public static void onApplicationQuit() { Say("onApplicationQuit()"); }
	}

	public static class AlternateAdCall
	{
		public static void CallInterstitialAd(string place) { Console.WriteLine("AlternateAdCall.CallInterstitialAd(" + place + ")"); }
	}

	public static class AdNetworkID_Android
	{
		public const string PACKAGE_NAME = "com.example.app";
	}

	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
	{
		protected void Awake()
		{
			Console.WriteLine("GSSNetworkHandlerDelegate: no ad server, the network call fails");
			NetworkCallFailure("no ad server");
		}

		public abstract void NetworkCallFailure(string errorMsg);
		public abstract void NetworkCallSuccess(string data);
	}
}
