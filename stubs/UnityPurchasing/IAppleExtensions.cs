// Stand-in for Unity IAP (UnityEngine.Purchasing): the Apple store's features.
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }
}
