// Stands in for the Java classes com.tapjoy.TapjoyConnect and com.tapjoy.TapjoyLog (reached through AndroidJavaClass).
// A device without the Tapjoy service: every call is logged, there are no offers, no ads and no points.
using UnityEngine;

namespace com.tapjoy
{
	public class TapjoyLog
	{
		public static void enableLogging(bool enable)
		{
			Debug.Log("Tapjoy: enableLogging " + enable);
		}
	}

	public class TapjoyConnect
	{
		static TapjoyConnect theInstance = null;

		public static void requestTapjoyConnect(object activity, string sAppID, string sSecret)
		{
			// sAppID is only logged and sSecret is ignored here, while the Tapjoy SDK sends both
			// to its service to connect.
			Debug.Log("Tapjoy: requestTapjoyConnect " + sAppID);
			theInstance = new TapjoyConnect();
		}

		public static TapjoyConnect getTapjoyConnectInstance()
		{
			return theInstance;
		}

		static void Log(string s)
		{
			Debug.Log("Tapjoy: " + s + " (no Tapjoy service)");
		}

		public void setUserID(string sUserID) { Log("setUserID " + sUserID); }
		public void showOffers() { Log("showOffers: no offers"); }
		public void getFeaturedApp() { Log("getFeaturedApp: none"); }
		public void showFeaturedAppFullScreenAd() { Log("showFeaturedAppFullScreenAd: no ad"); }
		public void getTapPoints() { Log("getTapPoints: no points"); }
		public void spendTapPoints(int nPoints) { Log("spendTapPoints " + nPoints); }
		public void awardTapPoints(int nPoints) { Log("awardTapPoints " + nPoints); }
		public void actionComplete(string sActionID) { Log("actionComplete " + sActionID); }
		public void setBannerAdPosition(int x, int y) { Log("setBannerAdPosition " + x + "," + y); }
		public void getDisplayAd() { Log("getDisplayAd: no ad"); }
		public void TJCVGConnection() { Log("TJCVGConnection"); }
		public string VCStoreItemsFromServer() { Log("VCStoreItemsFromServer: none"); return null; }
		public string VCPurchasedItemsFromServer() { Log("VCPurchasedItemsFromServer: none"); return null; }
		public string buyVGFromServer(string sItemID) { Log("buyVGFromServer " + sItemID); return null; }
		public int getTapPointsTotal() { Log("getTapPointsTotal: 0"); return 0; }
	}
}
