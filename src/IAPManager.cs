using UnityEngine;

/// <summary>
/// Holds the IAP bridge and receives its answers. The billing side answers with a message to the
/// GameObject named "IAPManager", method "PurchaseResult", argument "productId|state"; only the
/// state "PURCHASED" (paid) credits the purchase, any other answer closes the waiting prompt.
/// </summary>
public class IAPManager : MonoBehaviour
{
	public delegate void CheckPurchaseEventHandler( string sIAPID );
	public static event CheckPurchaseEventHandler evnt_CheckPurchase;
	public static event CheckPurchaseEventHandler evnt_CloseWaitingPrompt;

	const string sReceiverName = "IAPManager";
	const string sPurchased = "PURCHASED";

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

	public void PurchaseResult( string sResult )
	{
		string[] sParts = sResult.Split( '|' );
		if( 2 == sParts.Length && sPurchased == sParts[1] )
		{
			if( null != evnt_CheckPurchase )
				evnt_CheckPurchase( sParts[0] );
		}
		else if( null != evnt_CloseWaitingPrompt )
		{
			evnt_CloseWaitingPrompt( sResult );
		}
	}
}
