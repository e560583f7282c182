// Stand-in for the Unity IAP store (no store or payment here): every purchase answers unpaid (cancelled).
// Only a test's own call to AnswerPaid makes the next purchase of that product answer paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        static readonly List<string> paidAnswers = new List<string>();

        // For tests only: the next purchase of productId answers paid.
        public static void AnswerPaid(string productId)
        {
            paidAnswers.Add(productId);
        }

        public static void InitiatePurchase(string productId, Action<bool> onAnswer)
        {
            bool paid = paidAnswers.Remove(productId);
            Debug.Log("[Store] " + productId + (paid ? " paid" : " cancelled, not paid"));
            onAnswer(paid);
        }
    }
}
