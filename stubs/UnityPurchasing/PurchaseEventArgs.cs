// Stand-in for Unity IAP (UnityEngine.Purchasing): a completed purchase. Only a test makes one, to call ProcessPurchase itself.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
