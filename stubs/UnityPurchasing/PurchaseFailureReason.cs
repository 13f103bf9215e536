// Stand-in for Unity IAP (UnityEngine.Purchasing): why a purchase did not go through.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }
}
