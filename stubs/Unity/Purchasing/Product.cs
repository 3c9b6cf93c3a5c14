// Stand-in for Unity IAP's Product: a configured product's definition, its store metadata and the receipt of its last purchase.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        private readonly ProductDefinition _definition;
        private readonly ProductMetadata _metadata;
        private string _receipt;

        public Product(ProductDefinition definition, ProductMetadata metadata, string receipt)
        {
            _definition = definition;
            _metadata = metadata;
            _receipt = receipt;
        }

        public ProductDefinition definition
        {
            get { return _definition; }
        }

        public ProductMetadata metadata
        {
            get { return _metadata; }
        }

        /// <summary>The receipt JSON of the last purchase; null before any.</summary>
        public string receipt
        {
            get { return _receipt; }
            internal set { _receipt = value; }
        }
    }
}
