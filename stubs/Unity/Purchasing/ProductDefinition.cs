// Stand-in for Unity IAP's ProductDefinition: a product's id in the game and its id in the store.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        private readonly string _id;
        private readonly string _storeSpecificId;

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            _id = id;
            _storeSpecificId = storeSpecificId;
        }

        public string id
        {
            get { return _id; }
        }

        public string storeSpecificId
        {
            get { return _storeSpecificId; }
        }
    }
}
