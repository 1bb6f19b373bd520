// Stand-in for Unity IAP on a machine with no app store: initialising lists the configured
// products with a placeholder price, and every purchase is answered unpaid (it fails). Only a
// test may hand the listener a store controller that pays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string localizedPriceString, isoCurrencyCode, localizedTitle;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        public Product[] all;
        public ProductCollection(Product[] all) { this.all = all; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The stub answers inside this call, so OnInitialized runs before Initialize returns and
        /// OnInitializeFailed is never called. Unity IAP answers later, asynchronously, with either
        /// callback.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Console.WriteLine("[store] initialised with " + builder.products.Count + " products");
            listener.OnInitialized(new UnpaidStore(listener, builder.products), new UnpaidStore(listener, builder.products));
        }

        class UnpaidStore : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public UnpaidStore(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                products = new ProductCollection(definitions.Select(d => new Product
                {
                    definition = d,
                    availableToPurchase = true,
                    metadata = new ProductMetadata { localizedPrice = 0.99m, localizedPriceString = "$0.99", isoCurrencyCode = "USD", localizedTitle = d.id }
                }).ToArray());
            }

            /// <summary>
            /// OnPurchaseFailed also runs before this returns, while the real store answers after
            /// its purchase flow.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                Console.WriteLine("[store] purchase of " + product.definition.id + " not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
