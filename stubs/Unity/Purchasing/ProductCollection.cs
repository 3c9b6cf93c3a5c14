// Stand-in for Unity IAP's ProductCollection: the store's products, looked up by the game's product id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        private readonly Dictionary<string, Product> _byId = new Dictionary<string, Product>();

        internal ProductCollection(IEnumerable<Product> products)
        {
            foreach (var product in products)
            {
                _byId[product.definition.id] = product;
            }
        }

        /// <summary>The product with that id; null when the store has none.</summary>
        public Product WithID(string id)
        {
            Product product;
            return _byId.TryGetValue(id, out product) ? product : null;
        }
    }
}
