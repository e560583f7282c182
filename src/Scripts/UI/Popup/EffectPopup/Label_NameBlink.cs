/*
 * Animates the localized combining caption with one, two and then three trailing dots, half a
 * second each. It uses unscaled time, so it keeps cycling while the game is paused.
 */
using UnityEngine;

public class Label_NameBlink : MonoBehaviour {
    [SerializeField]
    UILabel Label;
    float time;

    void OnEnable () {
        time = 0f;
        Label.text = CSingleton<StringManager>.Instance.GetString("str_combining") + ".";
    }

    void Update () {
      
        time += Time.unscaledDeltaTime;

        if (time >= 0f && time < 0.5f)
        {
            Label.text = CSingleton<StringManager>.Instance.GetString("str_combining") + ".";
        }
        else if (time >= 0.5f && time < 1f)
        {
            Label.text = CSingleton<StringManager>.Instance.GetString("str_combining") + "..";
        }
        else if (time >= 1f && time < 1.5f)
        {
            Label.text = CSingleton<StringManager>.Instance.GetString("str_combining") + "...";
        }
        else
        {
            // At 1.5 seconds the counter resets, and the three-dot text stays up for that frame.
            time = 0;
        }
    }
}
