// Stand-in for Unity IAP's IExtensionProvider: the store-specific extensions handed over at initialization; the game keeps it and asks for none.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
