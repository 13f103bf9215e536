// Stand-in for Unity IAP (UnityEngine.Purchasing): access to the store-specific features.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }
}
