// Stand-in for Unity IAP (UnityEngine.Purchasing): a product's store data.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        // The store has no prices.
        public string localizedPriceString { get { return ""; } }
    }
}
