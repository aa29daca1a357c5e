// Stand-in for Unity IAP (UnityEngine.Purchasing; the app store, not rebuilt). Initialize offers the products
// the ConfigurationBuilder was given. A purchase answers unpaid (OnPurchaseFailed) unless a test has called
// StandIn.Store.PayNextPurchase(); then the store issues a receipt, keeps it, and hands the product with that
// receipt to ProcessPurchase. Callbacks run at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

namespace StandIn
{
    /// <summary>The store's state: whether the next purchase pays, and the receipts it issued.</summary>
    public static class Store
    {
        static bool payNext;
        internal static readonly Dictionary<string, IPurchaseReceipt> Issued = new Dictionary<string, IPurchaseReceipt>();

        /// <summary>For tests only: the next purchase is paid. Nothing in a normal run calls this.</summary>
        public static void PayNextPurchase() { payNext = true; }

        /// <summary>For tests only: a new run's store, with nothing to pay and no receipts issued.</summary>
        public static void Reset() { payNext = false; Issued.Clear(); }

        /// <summary>The store the device has: Apple's on Apple players, else Google Play.</summary>
        internal static string Name
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer ? AppleAppStore.Name : GooglePlay.Name; }
        }

        internal static void Purchase(IStoreListener listener, Product product)
        {
            if (!payNext)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            payNext = false;
            string transactionId = "T" + (Issued.Count + 1);
            // Unity IAP puts the store's own receipt data in Payload; here it holds only the
            // product's store-specific id. The transaction id counts the issued receipts, so after
            // Reset the first one is "T1" again.
            product.receipt = JsonConvert.SerializeObject(new { Store = Name, TransactionID = transactionId, Payload = product.definition.storeSpecificId });
            Issued[product.receipt] = new Receipt { productID = product.definition.storeSpecificId, purchaseDate = DateTime.UtcNow, transactionID = transactionId };
            // The returned PurchaseProcessingResult is ignored. In Unity IAP, a Pending answer
            // keeps the transaction open until ConfirmPendingPurchase and delivers it again on the
            // next start; this stub does neither.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        sealed class Receipt : IPurchaseReceipt
        {
            public string productID { get; set; }
            public DateTime purchaseDate { get; set; }
            public string transactionID { get; set; }
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }

    public abstract class AbstractPurchasingModule : IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class GooglePlay { public const string Name = "GooglePlay"; }

    public class StandardPurchasingModule : AbstractPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    /// <summary>A product's id in each store that names one.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores) { foreach (string store in stores) byStore[store] = id; }

        internal string For(string store, string id) { return byStore.TryGetValue(store, out string specific) ? specific : id; }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// Both modules are ignored, unlike Unity IAP, where the modules decide which store the
        /// builder configures; here the store follows Store.Name, which comes from the player
        /// platform.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }

        /// <summary>As in Unity IAP, a second product with an id already given is ignored.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            if (!products.Any(p => p.id == id))
                products.Add(new ProductDefinition(id, storeIDs == null ? id : storeIDs.For(StandIn.Store.Name, id), type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true in this stub, unlike Unity IAP, where a product that the store did not list
        /// or cannot sell reports false.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(IEnumerable<ProductDefinition> definitions) { all = definitions.Select(d => new Product(d)).ToList(); }

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
            {
                var controller = new Controller(listener, new ProductCollection(builder.products));
                listener.OnInitialized(controller, controller);
            }
        }

        sealed class Controller : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Controller(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product) { StandIn.Store.Purchase(listener, product); }

            public T GetExtension<T>() where T : IStoreExtension { return this is T extension ? extension : default(T); }

            /// <summary>All products are consumable, so there is nothing to restore; the restore succeeds.</summary>
            public void RestoreTransactions(Action<bool> callback) { callback(true); }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string transactionID { get; }
        string productID { get; }
        DateTime purchaseDate { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException() { }
        public IAPSecurityException(string message) : base(message) { }
    }

    /// <summary>Accepts only a receipt that the store stand-in issued; the key data is not used.</summary>
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (unityIAPReceipt == null || !StandIn.Store.Issued.TryGetValue(unityIAPReceipt, out IPurchaseReceipt receipt))
                throw new IAPSecurityException("The receipt was not issued by the store.");
            return new[] { receipt };
        }
    }

    /// <summary>Stands in for the generated obfuscated key class; holds no key.</summary>
    public class GooglePlayTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    /// <summary>Stands in for the generated obfuscated certificate class; holds no certificate.</summary>
    public class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }
}
