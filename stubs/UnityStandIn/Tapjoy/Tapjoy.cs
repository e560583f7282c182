// Stand-in for the Tapjoy Unity plugin (no Tapjoy service here): events are accepted, the offerwall opens
// and is dismissed, and the currency balance is what the stand-in holds (zero unless a test sets it).
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        // The points the offerwall has earned for the player; a test may set them.
        public static int CurrencyBalance = 0;

        public static void TrackEvent(string category, string name, long value)
        {
        }

        public static void ShowOfferwall(string placementName, Action onContentDismiss)
        {
            Debug.Log("[Tapjoy] offerwall " + placementName + " shown and closed");
            if (onContentDismiss != null) onContentDismiss();
        }

        public static void GetCurrencyBalance(Action<int> onBalance)
        {
            onBalance(CurrencyBalance);
        }

        public static void SpendCurrency(int amount)
        {
            CurrencyBalance = Math.Max(0, CurrencyBalance - amount);
        }
    }

    public class TapjoyRuntimeCallbacks : MonoBehaviour
    {
        public virtual string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}

// Files import `Tapjoy` (the old plugin namespace) but use nothing from it.
namespace Tapjoy
{
    internal static class NothingUsed
    {
    }
}
