// Stand-in for Unity IAP (UnityEngine.Purchasing): whether the game has taken in a purchase.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete
    }
}
