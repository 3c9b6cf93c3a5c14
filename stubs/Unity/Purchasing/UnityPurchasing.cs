// Stand-in for Unity IAP's UnityPurchasing: no store is reached; Initialize fails (PurchasingUnavailable) unless a test sets StandInStoreAvailable, and a purchase is declined unless it sets StandInPurchasesSucceed, else ProcessPurchase gets it with an unsigned Google Play receipt. Products carry no price.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static bool StandInStoreAvailable;
        public static bool StandInPurchasesSucceed;

        private static readonly JsonSerializerOptions ReceiptJson = new JsonSerializerOptions {Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping};

        /// <summary>
        /// Calls the listener back before returning, while Unity IAP answers later, once the store
        /// has replied.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (!StandInStoreAvailable)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            var controller = new StoreController(listener, builder);
            listener.OnInitialized(controller, controller);
        }

        private sealed class StoreController : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;
            private readonly string _storeName;
            private readonly ProductCollection _products;

            public StoreController(IStoreListener listener, ConfigurationBuilder builder)
            {
                _listener = listener;
                _storeName = builder.module.storeName;
                _products = new ProductCollection(builder.products.Select(d => new Product(d, new ProductMetadata(string.Empty, 0m, string.Empty), null)));
            }

            public ProductCollection products
            {
                get { return _products; }
            }

            /// <summary>
            /// Answers before returning, while Unity IAP waits for the store's reply.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                var product = _products.WithID(productId);
                if (product == null)
                {
                    var unknown = new ProductDefinition(productId, productId, ProductType.Consumable);
                    _listener.OnPurchaseFailed(new Product(unknown, new ProductMetadata(string.Empty, 0m, string.Empty), null), PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!StandInPurchasesSucceed)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                var order = JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    {"orderId", Guid.NewGuid().ToString()},
                    {"productId", product.definition.storeSpecificId},
                    {"purchaseToken", Guid.NewGuid().ToString("N")}
                }, ReceiptJson);
                var payload = JsonSerializer.Serialize(new Dictionary<string, string> {{"json", order}, {"signature", string.Empty}}, ReceiptJson);
                product.receipt = JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    {"Store", _storeName},
                    {"TransactionID", Guid.NewGuid().ToString()},
                    {"Payload", payload}
                }, ReceiptJson);
                // The result is ignored here, while in Unity IAP a Pending result leaves the
                // purchase open until ConfirmPendingPurchase.
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            /// <summary>
            /// Empty here, while Unity IAP has the store finish the pending transaction.
            /// </summary>
            public void ConfirmPendingPurchase(Product product)
            {
            }
        }
    }
}
