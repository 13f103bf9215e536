// Stand-in for Unity IAP (UnityEngine.Purchasing): the store, which answers every purchase unpaid.
using System;

namespace UnityEngine.Purchasing
{
    public class StoreController : IStoreController
    {
        private readonly IStoreListener _listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            this.products = products;
        }

        /// <summary>
        /// Calls OnPurchaseFailed before returning; Unity IAP answers later.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            Console.WriteLine("store: purchase of " + product.definition.id + " not paid");
            _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
