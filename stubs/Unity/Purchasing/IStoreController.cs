// Stand-in for Unity IAP's IStoreController: the initialized store's products, purchases and confirmations.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);

        void ConfirmPendingPurchase(Product product);
    }
}
