// Plain stand-in for the Tapjoy offer-wall plugin (a service, not rebuilt): it answers its callbacks to the
// object named by SetCallbackHandler and never awards points by itself (a test may set them).
using System.Collections;
using UnityEngine;

public static class TapjoyPlugin {
	static string handler;
	static int points;

	public static void SetPointsForTest (int p) { points = p; }

	static void Send (string method, string message) {
		Debug.Log ("Tapjoy: " + method);
		GameObject go = GameObject.Find (handler);
		if (go != null) go.SendMessage (method, message);
	}

	public static void SetCallbackHandler (string handlerName) { handler = handlerName; }
	public static void RequestTapjoyConnect (string appID, string secretKey) { Send ("TapjoyConnectSuccess", "connected"); }
	public static void SetTransitionEffect (int transition) { }
	public static void SetUserDefinedColorWithIntValue (int color) { }
	public static void GetTapPoints () { Send ("TapPointsLoaded", points.ToString ()); }
	public static int QueryTapPoints () { return points; }
	public static void InitVirtualGoods () { Send ("VirtualGoodsLoaded", "0"); }
	public static ArrayList GetPurchasedVirtualGoodsArray () { return new ArrayList (); }
	/// <summary>
	/// Only writes a log line here, while the real plugin opens Tapjoy's offer wall, so no offer
	/// screen appears and no points are earned.
	/// </summary>
	public static void ShowOffers () { Debug.Log ("Tapjoy: ShowOffers"); }
	public static void ShowFeaturedAppFullScreenAd () { Debug.Log ("Tapjoy: ShowFeaturedAppFullScreenAd"); }
	public static void ShowDefaultEarnedCurrencyAlert () { Debug.Log ("Tapjoy: ShowDefaultEarnedCurrencyAlert"); }

	public static void SpendTapPoints (int p) {
		if (p > points) {
			Send ("TapPointsSpendError", p.ToString ());
			return;
		}
		points -= p;
		Send ("TapPointsSpent", points.ToString ());
	}
}

public class TapjoyVirtualGood {
	public string name, type, price, storeItemID, description, currencyName, thumbURL, imageURL, dataURL;
	public ArrayList attributes = new ArrayList ();
}

public class TapjoyVirtualGoodAttribute {
	public string type, value;
}
