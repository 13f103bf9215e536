// Stand-in for Unity IAP (UnityEngine.Purchasing): why the store could not start.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
    }
}
