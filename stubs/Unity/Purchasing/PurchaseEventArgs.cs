// Stand-in for Unity IAP's PurchaseEventArgs: the product a completed purchase is for, its receipt filled.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        private readonly Product _purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct)
        {
            _purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct
        {
            get { return _purchasedProduct; }
        }
    }
}
