/*
 * Shows a shop product's coin amount and its price.
 */
using Caves;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class ProductInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel _coins;
        [SerializeField]
        private UILabel _price;

        public void SetCoins(int coins)
        {
            _coins.text = coins.ToString();
        }

        /// <summary>
        /// Uses the store's localized price only if the label's bitmap font has a glyph for every
        /// character. Otherwise it logs the first missing character and falls back to the plain
        /// price plus the currency code. An empty localizedPrice passes the check.
        /// </summary>
        public void SetPrice(string localizedPrice, string price, string currency)
        {
            BMFont font = _price.bitmapFont.bmFont;
            bool hasAllSymbols = true;

            foreach (char ch in localizedPrice)
            {
                string chStr = ch.ToString();
                if (font.GetGlyph(ch) == null)
                {
                    Debug.LogWarning("NO SYMBOL: " + chStr);
                    hasAllSymbols = false;
                    break;
                }
            }

            if (hasAllSymbols)
            {
                _price.text = localizedPrice;
            }
            else
            {
                // The currency code RUB is swapped for its Cyrillic abbreviation.
                if (currency == "RUB")
                {
                    currency = "РУБ";
                }
                _price.text = price + " " + currency;
            }
        }
    }
}
