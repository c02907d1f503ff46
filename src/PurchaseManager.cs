using UnityEngine;

/// <summary>
/// Passes in-app purchases and restores to the app store and hands the results to the shop; the
/// first instance wins and is kept across levels.
/// </summary>
public class PurchaseManager : MonoBehaviour {
	
	public static PurchaseManager instance = null;
	
	/// <summary>
	/// True once the store says it is ready.
	/// </summary>
	public static bool canPurchase;
	
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy (this.gameObject);
			return;
		}
		Billing.AppStore.Initialise(ready => canPurchase = ready);
	}
	
	public void PurchaseItem(string productId) {
		Billing.AppStore.Purchase(productId, PurchaseFinished);
	}
	
	void PurchaseFinished(string productId, bool succeeded, string errorMessage) {
		if(succeeded) {
			ShopMenu.instance.SetIAPItemPurchased(productId);
		} else {
			ShopMenu.instance.ShowIAPError(errorMessage);
		}
	}
	
	public void RestorePurchases() {
		Billing.AppStore.RestorePurchases(ShopMenu.instance.SetIAPItemPurchased);
	}
	
	public bool HasPurchasedItem(string productId) {
		return Billing.AppStore.IsOwned(productId);
	}
}
