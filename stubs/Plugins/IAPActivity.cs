// Stands in for the Java billing activity com.Aldaza.IAP.IAPActivity (reached through AndroidJavaClass).
// A device without the billing service answers every purchase unpaid: it sends CloseWaitingPrompt to the
// IAPManager object, as UnitySendMessage would.
using UnityEngine;

namespace com.Aldaza.IAP
{
	public class IAPActivity
	{
		const string sManagerObject = "IAPManager";
		const string sUnpaidMessage = "CloseWaitingPrompt";

		static IAPActivity theInstance = null;

		public static void Init(object activity)
		{
			Debug.Log("IAPActivity: Init");
			theInstance = new IAPActivity();
		}

		public static IAPActivity getIAPInstance()
		{
			return theInstance;
		}

		public void InitPurchase(string sItemID)
		{
			Debug.Log("IAPActivity: InitPurchase " + sItemID + " -> unpaid (no billing service)");
			Engine.Post(() =>
			{
				GameObject manager = GameObject.Find(sManagerObject);
				if(manager == null)
					Debug.Log("IAPActivity: no " + sManagerObject + " object to answer");
				else
					manager.SendMessage(sUnpaidMessage, sItemID);
			});
		}
	}
}
