// Stand-in for Unity IAP's IStoreListener: what the store calls back with initialization and purchase results.
namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);

        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }
}
