using UnityEngine;

/// <summary>
/// Fits full-screen art made for one screen size to the screen the game runs on.
/// </summary>
public class ScreenAdapter
{
    /// <summary>
    /// The UI keeps the design height, so a screen wider than the design would show bars beside
    /// the background: it is scaled up until it covers the width too (1280x720 on 2400x1080 grows
    /// by 1.25). A narrower screen only crops it.
    /// </summary>
    public static void adaptBG(Transform bg, int designWidth, int designHeight)
    {
        float scale = ((float)Screen.width / Screen.height) / ((float)designWidth / designHeight);
        if (scale > 1f)
        {
            bg.localScale = bg.localScale * scale;
        }
    }
}
