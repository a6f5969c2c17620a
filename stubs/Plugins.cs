// Stand-ins for the plug-ins, not the plug-ins themselves: the Adfurikun ad plug-in and the
// SocialConnector share sheet print what they would show; GoogleAnalyticsV3 and WebViewObject are
// only the types of Entrance's fields.
using System;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {
	public void showIntersAd(GameObject listener, int index) => Console.WriteLine("interstitial ad " + index);
	public void showBannerAd(int index) => Console.WriteLine("banner ad " + index);
}

namespace Com.Adfurikun {
	// Entrance imports this namespace; nothing in it is called.
	class AdfurikunNamespace { }
}

public static class SocialConnector {
	public static void Share(string text, string url) => Console.WriteLine("share: " + text + " " + url);
	public static void Share(string text, string url, string imagePath) => Console.WriteLine("share: " + text + " " + url + " " + imagePath);
}

public class GoogleAnalyticsV3 : MonoBehaviour { }

public class WebViewObject : MonoBehaviour { }
