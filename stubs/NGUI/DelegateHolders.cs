// Stand-in for the NGUI components that the code names only for their delegate types (built by
// the Lua delegate factory): UIDrawCall, UIGrid, UITable, UIToggle, UIInput, UIScrollView,
// SpringPanel, UICenterOnChild, UIPopupList.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public delegate void OnRenderCallback(Material mat);
}

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
}

public class UIToggle : MonoBehaviour
{
    public delegate bool Validate(bool choice);
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
}

public class UIPopupList : MonoBehaviour
{
    public delegate void LegacyEvent(string val);
}
