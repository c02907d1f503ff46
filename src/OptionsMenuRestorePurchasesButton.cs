/*
 * Asks PurchaseManager to restore purchases when clicked.
 */
using UnityEngine;

public class OptionsMenuRestorePurchasesButton : MonoBehaviour
{
	void OnClick ()
	{
		PurchaseManager.instance.RestorePurchases();
	}
}
