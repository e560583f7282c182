// Stand-in for NGUI's widgets (UIRect, UIWidget, sprites, UILabel, UIPanel, UIRoot, UIAtlas): nothing is drawn;
// each widget keeps what the code sets (text, sprite, atlas, colour, alpha, size, fill) so a screen's state can be read.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    private float mAlpha = 1f;

    public virtual float alpha { get => mAlpha; set => mAlpha = value; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public override float alpha { get => color.a; set => color.a = value; }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    // NGUI sizes the widget to its art here; the art is not here, so the size the code set stays.
    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    private float mFillAmount = 1f;

    public float fillAmount { get => mFillAmount; set => mFillAmount = System.Math.Clamp(value, 0f, 1f); }
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;

    // Hands this label's settings to NGUIText for the measuring calls that follow.
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = fontSize;
        NGUIText.rectWidth = width;
    }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{
    public Vector2 clipOffset;

    // NGUI sets the clipping region here; nothing is clipped here.
    public void SetRect(float x, float y, float width, float height) { }
}

public class UIRoot : MonoBehaviour
{
}
