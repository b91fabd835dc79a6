/*
 * Internal delegate that reads an object from a Lua state at a given stack position.
 */
using System;

namespace LuaInterface
{
    internal delegate object ExtractValue(IntPtr luaState, int stackPos);
}
