// Stand-in for Unity IAP (UnityEngine.Purchasing): the store module a configuration is built for.
namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }
}
