// Stand-in for Unity IAP (UnityEngine.Purchasing): a product for sale. A test may make one to pass to ProcessPurchase.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        public bool availableToPurchase { get; private set; }

        public Product(string id)
        {
            definition = new ProductDefinition(id);
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }
    }
}
