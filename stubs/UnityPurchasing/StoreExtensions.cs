// Stand-in for Unity IAP (UnityEngine.Purchasing): the store-specific features, Apple's restore among them.
using System;

namespace UnityEngine.Purchasing
{
    public class StoreExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>()
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Nothing was ever paid for, so no ProcessPurchase follows.
            Console.WriteLine("store: restore transactions (nothing to restore)");
            callback(true);
        }
    }
}
