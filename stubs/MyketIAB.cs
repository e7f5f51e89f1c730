// Stand-in for the Myket in-app billing plug-in. No store is reached and nothing is charged: every
// purchase is answered unpaid, as a failure with its reason. Only a test's own call may set it to
// answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyketPlugin
{
    public class MyketPurchase
    {
        public string productId;
    }

    public static class MyketIAB
    {
        public static event Action<MyketPurchase> purchaseSucceeded;
        public static event Action<string> purchaseFailed;
        internal static bool answerPaid;
        static readonly HashSet<string> owned = new HashSet<string>();

        // A new session of billing: the listeners of an earlier one are dropped.
        public static void init(string publicKey)
        {
            purchaseSucceeded = null;
            purchaseFailed = null;
        }

        public static void purchaseProduct(string productId)
        {
            string reason = !answerPaid ? "unpaid" : owned.Contains(productId) ? "already owned" : null;
            if (reason != null)
            {
                Engine.Say("billing: " + productId + " not bought, " + reason);
                purchaseFailed?.Invoke(reason);
                return;
            }
            owned.Add(productId);
            Engine.Say("billing: " + productId + " bought");
            purchaseSucceeded?.Invoke(new MyketPurchase { productId = productId });
        }

        public static void consumeProduct(string productId)
        {
            owned.Remove(productId);
        }
    }
}
