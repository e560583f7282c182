// Stand-in for NGUI's helpers NGUITools, NGUIText and Localization: children are instantiated under a parent,
// text is measured with a plain glyph-width rule (there are no fonts), the language is kept.
using UnityEngine;

public static class NGUITools
{
    // Instantiates the prefab under the parent at the parent's origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    // The stand-in engine keeps no per-layer camera masks: every layer is seen by the main camera.
    public static Camera FindCameraForLayer(int layer) => Camera.main;
}

public static class NGUIText
{
    // Set by UILabel.UpdateNGUIText.
    public static int fontSize = 16;
    public static float rectWidth = 1000000f;

    // How many leading characters must go so that the end of the text fits in rectWidth.
    // A glyph is taken as fontSize wide, or half that for ASCII.
    public static int CalculateOffsetToFit(string text)
    {
        float room = rectWidth;
        int i = text.Length;
        while (i > 0)
        {
            float w = text[i - 1] < 128 ? fontSize * 0.5f : fontSize;
            if (w > room) break;
            room -= w;
            i--;
        }
        return i;
    }
}

public static class Localization
{
    // Kept in PlayerPrefs, so the language chosen holds at the next start (nothing in the game sets it again there).
    public static string language { get => PlayerPrefs.GetString("Language", "English"); set => PlayerPrefs.SetString("Language", value); }
}
