// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas, by name.
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}
