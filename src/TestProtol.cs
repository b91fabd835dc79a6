using UnityEngine;
using LuaInterface;

public static class TestProtol
{
    /// <summary>
    /// A static field, shared by all callers, that any code can reassign.
    /// </summary>
    public static LuaStringBuffer data;
}
