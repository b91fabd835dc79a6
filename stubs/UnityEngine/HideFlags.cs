// Stand-in for UnityEngine.HideFlags: how an object is kept out of saving and editing.
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        DontSave = 1,
        NotEditable = 2
    }
}
