/*
 * Posts a form with platform set to android to two server endpoints through CNetworkManager. Each
 * result goes to an optional callback.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class LinkManager : CSingleton<LinkManager>{
    public void LinkToApp(Action<ObscuredString> callback = null, CPopup popup = null)
    {
        WWWForm form = new WWWForm();
        form.AddField("platform", "android");
        CSingleton<CNetworkManager>.Instance.POST("https://game-server.example/app_link.php", form, (www) =>
            {
                // The callback runs only when a response arrived with no error; on failure it is
                // never called.
                if (www != null && www.error == null)
                {
                    var N = SimpleJSON.JSON.Parse(www.text);
                    // Reads the "link" field of the JSON reply as text.
                    ObscuredString link = (ObscuredString)N["link"].Value;
                    if (callback != null)
                    {
                        callback(link);
                    }
                }
            },popup, false, true);
    }
    public void LinkToVersion(Action<WWW> callback = null, CPopup popup = null)
    {
        WWWForm form = new WWWForm();
        form.AddField("platform", "android");
        CSingleton<CNetworkManager>.Instance.POST("https://game-server.example/version/game_version.php", form, (www) =>
        {
            if (www != null && www.error == null)
            {                
                // Hands over the raw response without parsing it.
                if (callback != null)
                {
                    callback(www);
                }
            }
        }, popup, false, true);
    }
}
