using System;
using UnityEngine;

using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
	// Replace these strings for testing your IAP products
	public static string kProductIDConsumableA = "gotescoins10consumable";
	public static string kProductIDConsumableB = "gotescoins20consumable";
	public static string kProductIDConsumableC = "gotescoins40consumable";
	public static string kProductIDConsumableD = "gotescoins50consumable";
	public static string kProductIDConsumableE = "gotescoins100consumable";
	public static string kProductIDConsumableF = "gotescoins200consumable";

	// Unity IAP objects 
	private static IStoreController sm_StoreController;          
	private static IExtensionProvider sm_StoreExtensionProvider;
	
	
	// user defined
	private JettonsBoughtCallback m_BoughtCallback = null;
	private JettonsBuyingFailedCallback m_FailedCallback = null;

	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (sm_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			initializePurchasing();
		}
	}


	public void initializePurchasing() { 
		
		if (this.isInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(kProductIDConsumableA, ProductType.Consumable);
		Debug.Log("Registering first product -> " + kProductIDConsumableA);
		builder.AddProduct(kProductIDConsumableB, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumableC, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumableD, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumableE, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumableF, ProductType.Consumable);
		
		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool isInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return sm_StoreController != null && sm_StoreExtensionProvider != null;
	}

    public void buyConsumable(int consumableId, JettonsBoughtCallback boughtCallback, JettonsBuyingFailedCallback failedCallback) { 

        this.m_BoughtCallback = boughtCallback;
        this.m_FailedCallback = failedCallback;

        if (consumableId == 1) { this.buyProductID(kProductIDConsumableA); }
        else if (consumableId == 2) {
                   this.buyProductID(kProductIDConsumableB); }
        else if (consumableId == 3) {
                   this.buyProductID(kProductIDConsumableC); }
          else if (consumableId == 4) {
                   this.buyProductID(kProductIDConsumableD); }
          else if (consumableId == 5) {
                   this.buyProductID(kProductIDConsumableE); }
        else if (consumableId == 6) {
            this.buyProductID(kProductIDConsumableF);
        }
    }

	private void buyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (this.isInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = sm_StoreController.products.WithID(productId);
	
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				sm_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");

            // user defined
            if (this.m_FailedCallback != null) { 

                this.m_FailedCallback("Purchasing initialization failed. Try again later.");
            }
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void restorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!isInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if ((Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer))
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = sm_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// ... we are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		sm_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		sm_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A consumable product has been purchased by this user.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableA, StringComparison.Ordinal))
		{
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		
            // user defined
            if (this.m_BoughtCallback != null) { 

                this.m_BoughtCallback();
            }
		}

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableB, StringComparison.Ordinal))            
            {
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // user defined
            if (this.m_BoughtCallback != null) { 

                this.m_BoughtCallback();
            }
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableC, StringComparison.Ordinal))
		{
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

			// user defined
			if (this.m_BoughtCallback != null) { 
				
				this.m_BoughtCallback();
			}
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableD, StringComparison.Ordinal))
		{
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			
			// user defined
			if (this.m_BoughtCallback != null) { 
				
				this.m_BoughtCallback();
			}
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableE, StringComparison.Ordinal))
		{
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			
			// user defined
			if (this.m_BoughtCallback != null) { 
				
				this.m_BoughtCallback();
			}
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableF, StringComparison.Ordinal))
		{
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			
			// user defined
			if (this.m_BoughtCallback != null) { 
				
				this.m_BoughtCallback();
			}
		}

		else {

			// Or ... a product has been purchased by this user which is not recognized.
			Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            // user defined
            if (this.m_FailedCallback != null) { 

                this.m_FailedCallback("Purchase failed: Unrecognized product");
            }
		}
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        // user defined
        if (this.m_FailedCallback != null) { 

            this.m_FailedCallback("Purchase failed: " + failureReason);
        }
	}
}
