// Stand-in for UnityEngine.GUI and GUIText: the immediate-mode GUI with no screen: nothing is
// shown and no button is ever clicked.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = new Color(1, 1, 1, 1);

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
