using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    /*
     * Lua can only call static or non-class methods, this delegate is used to adapt
     * C# methods so that they are understood by Lua.
     */
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);
}
