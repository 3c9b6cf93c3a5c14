// Stand-in for Unity IAP's ProductDefinition: a product's id in the game, its id in the store and its type.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        private readonly string _id;
        private readonly string _storeSpecificId;
        private readonly ProductType _type;

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            _id = id;
            _storeSpecificId = storeSpecificId;
            _type = type;
        }

        public string id
        {
            get { return _id; }
        }

        public string storeSpecificId
        {
            get { return _storeSpecificId; }
        }

        public ProductType type
        {
            get { return _type; }
        }
    }
}
