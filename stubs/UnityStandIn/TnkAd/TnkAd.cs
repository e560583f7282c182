// Stand-in for the TnkAd offerwall plugin (no TnkAd service here): the ad list opens and closes, and the
// points are what the stand-in holds (zero unless a test sets them). Answers go to the named handler object,
// or to the one EventHandler in the scene.
using UnityEngine;

namespace TnkAd
{
    public class EventHandler : MonoBehaviour
    {
        public virtual void onReturnQueryPoint(int point) { }
        public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
        public virtual void onReturnQueryPublishState(int state) { }
        public virtual void onClose(int type) { }
        public virtual void onFailure(int errCode) { }
        public virtual void onLoad() { }
        public virtual void onShow() { }
    }

    public class Plugin
    {
        // The points the offerwall has earned for the player; a test may set them.
        public static int Points = 0;

        static Plugin instance;
        public static Plugin Instance
        {
            get { return instance ?? (instance = new Plugin()); }
        }

        string lastHandler;
        long seqId;

        public void popupAdList(string title, string handlerName)
        {
            lastHandler = handlerName;
            EventHandler handler = Handler(handlerName);
            if (handler == null) return;
            Debug.Log("[TnkAd] " + title + " shown and closed");
            handler.onShow();
            handler.onClose(0);
        }

        public void showInterstitialAd()
        {
            EventHandler handler = Handler(lastHandler);
            if (handler == null) return;
            handler.onShow();
            handler.onClose(0);
        }

        public void queryPoint(string handlerName)
        {
            EventHandler handler = Handler(handlerName);
            if (handler != null) handler.onReturnQueryPoint(Points);
        }

        public void purchaseItem(int cost, string itemId, string handlerName)
        {
            EventHandler handler = Handler(handlerName);
            if (cost > Points)
            {
                if (handler != null) handler.onReturnPurchaseItem(-1, 0);
                return;
            }
            Points -= cost;
            if (handler != null) handler.onReturnPurchaseItem(Points, ++seqId);
        }

        static EventHandler Handler(string name)
        {
            GameObject obj = name == null ? null : GameObject.Find(name);
            EventHandler handler = obj != null ? obj.GetComponent<EventHandler>() : null;
            return handler != null ? handler : (EventHandler)Object.FindObjectOfType(typeof(EventHandler));
        }
    }
}
