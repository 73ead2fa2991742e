// Stand-in for the billing service behind the game's InAppPurchase (the platform store): no money moves here.
// Every purchase answers unpaid unless a test has called PayForTests(true).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    public static class AppStore
    {
        #region Fields

        private static readonly HashSet<string> mProducts = new HashSet<string>();
        private static bool mPaysForTests;

        #endregion

        public static IReadOnlyCollection<string> RegisteredProducts
        {
            get { return mProducts; }
        }

        public static void RegisterProducts(IEnumerable<string> productIds)
        {
            foreach (string productId in productIds)
            {
                mProducts.Add(productId);
            }
        }

        /// <summary>
        /// Calls back onResult(productId, paid) at once. Paid is false unless PayForTests(true) was called and
        /// the product is registered.
        /// </summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            bool paid = mPaysForTests && mProducts.Contains(productId);
            Debug.Log("Store: purchase of " + productId + (paid ? " paid" : " not paid"));
            if (onResult != null)
            {
                onResult(productId, paid);
            }
        }

        /// <summary>
        /// For tests only (never called by the game or the host): makes purchases of registered products pay.
        /// </summary>
        public static void PayForTests(bool pay)
        {
            mPaysForTests = pay;
        }
    }
}
