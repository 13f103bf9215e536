// Stand-in for Unity IAP (UnityEngine.Purchasing): the entry point that connects the game to the store.
using System;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.Products.ToArray();
            Console.WriteLine("store: initialized with " + products.Length + " products");
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new StoreExtensions());
        }
    }
}
