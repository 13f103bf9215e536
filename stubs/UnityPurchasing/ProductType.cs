// Stand-in for Unity IAP (UnityEngine.Purchasing): the kinds of product.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }
}
