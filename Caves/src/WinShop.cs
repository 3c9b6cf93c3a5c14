/*
 * Fills every ProductInfo child with its coin reward and, once the store controller exists, its
 * localized price. Both lookups use the child GameObject's name as the key: into Registry's reward
 * table and as the store product ID.
 */
using Caves.InApps;
using Caves.src;
using Caves.UI.Parts;
using UnityEngine.Purchasing;
using System.Globalization;

public class WinShop : WinNGUIElement
{
    public override void OnShow()
    {
        InAppManager iam = InAppBehaviour.I.InAppManager;
        IStoreController controller = iam.Controller;

        ProductInfo[] products = GetComponentsInChildren<ProductInfo>();
        foreach (var someProduct in products)
        {
            someProduct.SetCoins(Registry.I.inAppRewards[someProduct.name]);
            if (controller != null)
            {
                Product realProduct = controller.products.WithID(someProduct.name);
                if (realProduct != null)
                {
                    ProductMetadata realProductMetadata = realProduct.metadata;
                    // Passes the display price upper-cased, the numeric price with a
                    // culture-independent decimal point, and the ISO currency code.
                    someProduct.SetPrice(realProductMetadata.localizedPriceString.ToUpperInvariant(), realProductMetadata.localizedPrice.ToString(CultureInfo.InvariantCulture), realProductMetadata.isoCurrencyCode);
                }
            }
        }
    }
}
