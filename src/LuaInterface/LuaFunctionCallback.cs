using System;

namespace LuaInterface
{
    /// <summary>
    /// Same signature as LuaCSFunction but without the Cdecl attribute, so the platform default
    /// calling convention applies.
    /// </summary>
    public delegate int LuaFunctionCallback(IntPtr luaState);
}
