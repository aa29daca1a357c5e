/*
 * Wraps Unity IAP. InitializePurchasing registers one consumable per store key and starts Unity
 * Purchasing with this object as the listener. OnInitialized then stores the controller and
 * extension provider in static fields that gate every later call. Purchases start in BuyProductID,
 * and the store answers through ProcessPurchase, which validates the receipt. For each plan whose
 * StoreKey matches the product id, it records the receipt via PlayerConfig and sends the plan id
 * and receipt to GameController. InitializePurchasing must run before any buy call, because it
 * also supplies the plans that ProcessPurchase reads.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using JsonData;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPPurchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Static, so an initialized store connection outlives this component instance; IsInitialized
    /// requires both fields to be set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public List<string> Itemlist;
    //---------------------//

    public static string Buy_50_Coin = "buy1000";

    public static string Buy_100_Coin = "buy5000";

    public static string Buy_150_Coin = "buy10000";

    /// <summary>
    /// Store-specific ids that are attached to the last product in the list.
    /// </summary>
    private static string kProductNameAppleSubscription = "com.lornevex.meldezo";    // Apple App Store identifier for the subscription product.
    private static string kProductNameGooglePlaySubscription = "com.lornevex.meldezo";  // Google Play Store identifier for the subscription product.
    private JsonUtils.GetBuyPlan[] plans;
    /// <summary>
    /// Set in Awake, so other scripts can reach the purchaser once this object has been awakened.
    /// </summary>
    public static IAPPurchaser Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

        if (m_StoreController == null)
        {
        }
    }

    /// <summary>
    /// The new keys and plans are always stored, even when already initialized, so ProcessPurchase
    /// matches against the latest plans. Products are registered only until initialization
    /// succeeds, so keys that appear in later lists are not added to the store.
    /// </summary>
    public void InitializePurchasing(List<string> list, JsonUtils.GetBuyPlan[] plan)
    {
        Itemlist = list;
        plans = plan;
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < list.Count; i++)
        {
            // The last key is added once plainly and once more with the per-store ids from the two
            // constants.
            if (i == list.Count - 1)
            {
                builder.AddProduct(list[i], ProductType.Consumable);
                builder.AddProduct(list[i], ProductType.Consumable, new IDs
                { { kProductNameAppleSubscription , AppleAppStore.Name }, { kProductNameGooglePlaySubscription, GooglePlay.Name },});
            }
            else
            {
                builder.AddProduct(list[i], ProductType.Consumable);
            }
        }

        // Runs asynchronously: the result arrives in OnInitialized or OnInitializeFailed, and
        // purchases only log a failure until OnInitialized has run.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy50Coins()
    {
        BuyProductID(Buy_50_Coin);
    }


    public void Buy100Coins()
    {
        BuyProductID(Buy_100_Coin);
    }

    public void Buy150Coins()
    {
        BuyProductID(Buy_150_Coin);
    }

    public void BuyProduct(string ProductId)
    {
        BuyProductID(ProductId);
    }

    /// <summary>
    /// Only logs instead of buying when the store is not initialized, the id is unknown, or the
    /// product is unavailable; a started purchase finishes in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // Restoring is attempted only on iOS and macOS players, through the Apple extension; every
        // other platform just logs.
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //--------------------------------------------//
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // These assignments are exactly what IsInitialized checks, so buy and restore calls work
        // only after this point.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Stays true unless Validate throws IAPSecurityException; other exception types are not
        // caught here.
        var validPurchase = true; // Presume valid for platforms with no R.V.

        // Validates against the data from GooglePlayTangle and AppleTangle and the app's
        // identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try
        {
            var result = validator.Validate(args.purchasedProduct.receipt);

            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        //---------------------------------------//

        if (validPurchase)
        {
            // Every plan whose StoreKey equals the product id under ordinal comparison is handled.
            // Two plans with the same key record and send the purchase twice, and with no match
            // nothing is recorded.
            for (int i = 0; i < plans.Length; i++)
            {
                string id = plans[i].StoreKey;
                if (String.Equals(args.purchasedProduct.definition.id, id, StringComparison.Ordinal))
                {
                    Debug.Log(string.Format("ProcessPurchase: 50 coin: '{0}'", args.purchasedProduct.definition.id));
                    Analytics.CustomEvent("ChipsBuy", new Dictionary<string, object> {{"StoreID", args.purchasedProduct.definition.id}, {"Receipt", args.purchasedProduct.receipt}});
                    // Saves the plan id and receipt through PlayerConfig, then sends the same pair
                    // through GameController.
                    PlayerConfig.SaveIAPData(new JsonUtils.IAPDataPojo {PlanId = plans[i].PlanId , ReceptDetail = args.purchasedProduct.receipt});
                    GameController.Instance.SendBuyPlane(plans[i].PlanId , args.purchasedProduct.receipt);
                }

            }
        }
        else
        {
            // An invalid receipt is logged as an analytics event and the error notification is
            // posted, which makes ChoosePopScript close the buy and VIP popups and show its
            // message. Complete is still returned below, so the store treats the transaction as
            // finished in either case.
            Analytics.CustomEvent("ChipsBuyFake", new Dictionary<string, object> { { "StoreID", args.purchasedProduct.definition.id }, { "Receipt", args.purchasedProduct.receipt } });
            this.PostNotification(ChoosePopScript.IapErrorMessage);
            this.PostNotification(ChoosePopScript.IapErrorMessage);
        }

        //---------------------------------//

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Failures are only logged, using the store-specific id and the reason.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}" , product.definition.storeSpecificId , failureReason));
    }
}
