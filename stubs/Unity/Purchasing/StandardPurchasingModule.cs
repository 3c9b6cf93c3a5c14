// Stand-in for Unity IAP's StandardPurchasingModule: names the store an Android build buys from; no store is reached.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule("GooglePlay");

        private readonly string _storeName;

        private StandardPurchasingModule(string storeName)
        {
            _storeName = storeName;
        }

        public static StandardPurchasingModule Instance()
        {
            return _instance;
        }

        internal string storeName
        {
            get { return _storeName; }
        }
    }
}
