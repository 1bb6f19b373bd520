/*
 * Buys the products listed in AdsManager.productIds through the store. Each product's price string
 * is kept in PlayerPrefs under its id for the buttons to show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
	public static Purchaser Instance;
	public Dictionary<string, Product> productsDict = new Dictionary<string, Product> ();
	IStoreController controller;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Start reads AdsManager.Instance.productIds, so that instance must exist by then;
	/// BuyProductID's index points into the same list.
	/// </summary>
	void Start ()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		// Every product is registered as Consumable, so Unity IAP lets it be bought again and
		// again.
		foreach (AdsManager.ProductId product in AdsManager.Instance.productIds)
			builder.AddProduct (product.id, ProductType.Consumable);
		UnityPurchasing.Initialize (this, builder);
	}

	public void OnInitialized (IStoreController storeController, IExtensionProvider extensions)
	{
		// controller stays null until the store answers, and BuyProductID checks it, so a tap
		// before then only logs.
		controller = storeController;
		foreach (Product product in controller.products.all) {
			productsDict [product.definition.id] = product;
			// A later initialisation overwrites the stored price string under the same id.
			PlayerPrefs.SetString (product.definition.id, product.metadata.localizedPriceString);
		}
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log ("Store initialization failed: " + error);
	}

	public void BuyProductID (int index)
	{
		// An out-of-range index throws here, before the availability check below.
		string productId = AdsManager.Instance.productIds [index].id;
		if (controller == null || !productsDict.ContainsKey (productId)) {
			Debug.Log ("Product not available: " + productId);
			return;
		}
		controller.InitiatePurchase (productsDict [productId]);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		string productId = args.purchasedProduct.definition.id;
		CrashlyticsHandler.TrackPurchaseEvent (productId);
		KochavaHandler.KochavaPurchaseEvent (productId);
		// Only the two tracking calls run. Complete tells Unity IAP the purchase is fully
		// processed, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason)
	{
		Debug.Log ("Purchase failed: " + product.definition.id + " " + reason);
	}
}
