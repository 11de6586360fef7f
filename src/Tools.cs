using UnityEngine;

public static class Tools
{
    /// <summary>
    /// The height of the layout in scaled units; scaled units become screen pixels by
    /// ScreenHeightCoefficient.
    /// </summary>
    public const float LayoutHeight = 480f;

    public static float ScreenHeightCoefficient
    {
        get { return Screen.height / LayoutHeight; }
    }

    public static float ScaleScalar(float value)
    {
        return value * ScreenHeightCoefficient;
    }

    /// <summary>
    /// A rect in scaled units to screen pixels. x is measured from the screen's middle when
    /// fromCenterX, else from its left; y from the screen's middle when fromCenterY, else from its
    /// top. The point is the rect's middle-centre, or its top-left corner when fromTopLeft.
    /// </summary>
    public static Rect ScaledRect(float x, float y, float width, float height, bool fromCenterX = true, bool fromCenterY = false, bool fromTopLeft = false)
    {
        width = ScaleScalar(width);
        height = ScaleScalar(height);
        return new Rect(
            ScaleScalar(x) + (fromCenterX ? Screen.width / 2f : 0) - (fromTopLeft ? 0 : width / 2),
            ScaleScalar(y) + (fromCenterY ? Screen.height / 2f : 0) - (fromTopLeft ? 0 : height / 2),
            width,
            height);
    }

    public static Rect ScaleRect(Rect rect, bool fromCenterX = true, bool fromCenterY = false)
    {
        return ScaledRect(rect.x, rect.y, rect.width, rect.height, fromCenterX, fromCenterY);
    }

    /// <summary>Whether a touch point (y up) lies in a GUI rect (y down).</summary>
    public static bool IsInsideRect(Vector2 touchPosition, Rect guiRect)
    {
        return guiRect.Contains(new Vector2(touchPosition.x, Screen.height - touchPosition.y));
    }

    public static void SetFont(this GUIText text, Font font)
    {
        text.font = font;
    }
}
