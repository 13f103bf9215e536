// Stand-in for Unity IAP (UnityEngine.Purchasing): a product for sale. A test may make one to pass to ProcessPurchase.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        public bool availableToPurchase { get; private set; }

        public Product(string id, ProductType type = ProductType.Consumable)
        {
            definition = new ProductDefinition(id, type);
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }
    }
}
