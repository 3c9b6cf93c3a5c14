// Stand-in for Unity IAP's ProductMetadata: the price the store shows for a product.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only the price fields; Unity IAP's class also carries the localized title and description.
    /// </summary>
    public class ProductMetadata
    {
        private readonly string _localizedPriceString;
        private readonly decimal _localizedPrice;
        private readonly string _isoCurrencyCode;

        public ProductMetadata(string localizedPriceString, decimal localizedPrice, string isoCurrencyCode)
        {
            _localizedPriceString = localizedPriceString;
            _localizedPrice = localizedPrice;
            _isoCurrencyCode = isoCurrencyCode;
        }

        public string localizedPriceString
        {
            get { return _localizedPriceString; }
        }

        public decimal localizedPrice
        {
            get { return _localizedPrice; }
        }

        public string isoCurrencyCode
        {
            get { return _isoCurrencyCode; }
        }
    }
}
