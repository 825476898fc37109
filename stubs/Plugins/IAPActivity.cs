// Stands in for the Java billing activity com.Aldaza.IAP.IAPActivity (reached through AndroidJavaClass).
// A device without the billing service answers every purchase unpaid: it sends CloseWaitingPrompt to the
// IAPManager object, as UnitySendMessage would. Only a test may set AnswerPaidForTest, which answers
// CheckPurchase with the product id instead.
using UnityEngine;

namespace com.Aldaza.IAP
{
	public class IAPActivity
	{
		const string sManagerObject = "IAPManager";
		const string sPaidMessage = "CheckPurchase";
		const string sUnpaidMessage = "CloseWaitingPrompt";

		public static bool AnswerPaidForTest = false;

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
			bool bPaid = AnswerPaidForTest;
			Debug.Log("IAPActivity: InitPurchase " + sItemID + (bPaid ? " -> paid (test)" : " -> unpaid (no billing service)"));
			Engine.Post(() =>
			{
				GameObject manager = GameObject.Find(sManagerObject);
				if(manager == null)
					Debug.Log("IAPActivity: no " + sManagerObject + " object to answer");
				else
					manager.SendMessage(bPaid ? sPaidMessage : sUnpaidMessage, sItemID);
			});
		}
	}
}
