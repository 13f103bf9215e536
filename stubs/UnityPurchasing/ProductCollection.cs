// Stand-in for Unity IAP (UnityEngine.Purchasing): the configured products.
using System;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public Product[] all { get; private set; }

        public ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product WithID(string id)
        {
            return Array.Find(all, product => product.definition.id == id);
        }
    }
}
