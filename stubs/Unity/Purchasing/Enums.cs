// Stand-in for Unity IAP's enums the game reads: product type, purchase processing result and the failure reasons.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable,
        UserCancelled
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }
}
