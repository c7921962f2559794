// Replacement for the i-mobile ad SDK plug-ins (IMobileSdkAdsUnityPlugin for interstitials, iMobile
// for banners): calls are recorded and banners switched on and off; there is no network.
using System.Collections.Generic;

public static class IMobileSdkAdsUnityPlugin
{
	public static readonly List<string> Calls = new List<string>();

	public static void register(string publisherId, string mediaId, string spotId) { Calls.Add("register " + spotId); }
	public static void start(string spotId) { Calls.Add("start " + spotId); }
	public static void show(string spotId) { Calls.Add("show " + spotId); }
}

public static class iMobile
{
	/// <summary>Banner view id to whether it is shown.</summary>
	public static readonly Dictionary<int, bool> Views = new Dictionary<int, bool>();

	internal static void Reset() { Views.Clear(); }

	public static int createIMobileAdView_Android(int mediaId, int spotId, int left, int top)
	{
		int id = Views.Count;
		Views[id] = true;
		return id;
	}

	public static void hideIMobileAdView(int adViewId) { Views[adViewId] = false; }
	public static void showIMobileAdView(int adViewId) { Views[adViewId] = true; }
}
