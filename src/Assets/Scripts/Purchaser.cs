/*
 * Buys the shop's coin sets through Unity IAP and credits them. Start registers six consumable
 * products named in Globals and initializes purchasing. The store then calls OnInitialized, which
 * keeps the controller that BuyProductID uses. A paid purchase comes back through ProcessPurchase,
 * which adds the coins named in the product ID, saves them and refreshes the menu; a failed one
 * shows a popup.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/* On "InappPurchase": buys the coin sets of the shop through the store. */
public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so one controller serves every instance and later scenes. It stays null until
	/// OnInitialized, and a failed initialization leaves it null, so a later Start tries again.
	/// </summary>
	private static IStoreController storeController;

	void Start ()
	{
		if (storeController == null) {
			ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
			for (int i = 1; i <= 6; i++) {
				builder.AddProduct (Globals.ItemsValue ("CoinsSet_" + i + "_coins"), ProductType.Consumable);
			}
			UnityPurchasing.Initialize (this, builder);
		}
	}

	public void BuyProductID (string productId)
	{
		if (storeController == null) {
			Debug.Log ("BuyProductID FAIL. Not initialized.");
			FindObjectOfType<MenuScreenHandler> ().ShowPopUp ("Store Unavailable.");
			return;
		}
		// WithID gives null for an ID that was not configured; that case and an unavailable
		// product are only logged, with no popup.
		Product product = storeController.products.WithID (productId);
		if (product != null && product.availableToPurchase) {
			Debug.Log ("Purchasing product " + productId);
			storeController.InitiatePurchase (product);
		} else {
			Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");
		storeController = controller;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	//product ids are "coins_<count>"
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		string id = args.purchasedProduct.definition.id;
		Debug.Log ("ProcessPurchase: PASS. Product: " + id);
		// The count is the text after the first underscore: "coins_500" gives IndexOf 5,
		// Substring(6) "500", so 500 coins are added. Text that is not a plain integer makes
		// int.Parse throw before anything is saved.
		Globals.coins = Globals.coins + int.Parse (id.Substring (id.IndexOf ('_') + 1));
		FindObjectOfType<MenuScreenHandler> ().UpdateDataInDBAndApi ("coins");
		FindObjectOfType<MenuScreenHandler> ().SetValues ();
		FindObjectOfType<MenuScreenHandler> ().PurchasePanel.transform.Find ("Coins").Find ("Label").Find ("Coin").GetComponent<UILabel> ().text = Globals.coins.ToString ();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log ("OnPurchaseFailed: FAIL. Product: " + product.definition.id + ", PurchaseFailureReason: " + failureReason);
		FindObjectOfType<MenuScreenHandler> ().ShowPopUp ("Purchase failed.");
	}
}
