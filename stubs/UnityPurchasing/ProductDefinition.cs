// Stand-in for Unity IAP (UnityEngine.Purchasing): a product's ids and kind.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }

        // One store only: its id is the product's id.
        public string storeSpecificId { get { return id; } }

        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }
}
