// Stand-in for Unity IAP (UnityEngine.Purchasing): a product's ids.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }

        // One store only: its id is the product's id.
        public string storeSpecificId { get { return id; } }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }
}
