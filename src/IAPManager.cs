using UnityEngine;

/// <summary>
/// Holds the IAP bridge and receives its answers: the billing side sends CheckPurchase (paid, with
/// the product id) or CloseWaitingPrompt (not paid) to the GameObject named "IAPManager". Only
/// CheckPurchase credits a purchase.
/// </summary>
public class IAPManager : MonoBehaviour
{
	public delegate void CheckPurchaseEventHandler( string sIAPID );
	public static event CheckPurchaseEventHandler evnt_CheckPurchase;
	public static event CheckPurchaseEventHandler evnt_CloseWaitingPrompt;

	const string sReceiverName = "IAPManager";

	static IAPManager theReceiver = null;
	static IAP theIAP = null;

	/// <summary>
	/// Made with the receiver on first use, which lives across scene loads.
	/// </summary>
	public static IAP theIAPInstance
	{
		get
		{
			if( null == theReceiver )
			{
				GameObject theObject = new GameObject( sReceiverName );
				DontDestroyOnLoad( theObject );
				theReceiver = theObject.AddComponent<IAPManager>();
				theIAP = new IAP();
			}
			return theIAP;
		}
	}

	public static void ResetPurchaseEvent()
	{
		evnt_CheckPurchase = null;
		evnt_CloseWaitingPrompt = null;
	}

	public void CheckPurchase( string sIAPID )
	{
		if( null != evnt_CheckPurchase )
			evnt_CheckPurchase( sIAPID );
	}

	public void CloseWaitingPrompt( string sMessage )
	{
		if( null != evnt_CloseWaitingPrompt )
			evnt_CloseWaitingPrompt( sMessage );
	}
}
