// Stand-in for Unity IAP's ConfigurationBuilder: collects the products to sell, each with its id in the module's store.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        private readonly StandardPurchasingModule _module;
        private readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        private ConfigurationBuilder(StandardPurchasingModule module)
        {
            _module = module;
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder(module);
        }

        /// <summary>The store id is the one given for the module's store, else the product id itself.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeSpecificId;
            if (!storeIDs.TryGetId(_module.storeName, out storeSpecificId))
            {
                storeSpecificId = id;
            }
            _products.Add(new ProductDefinition(id, storeSpecificId, type));
            return this;
        }

        internal StandardPurchasingModule module
        {
            get { return _module; }
        }

        internal IEnumerable<ProductDefinition> products
        {
            get { return _products; }
        }
    }
}
