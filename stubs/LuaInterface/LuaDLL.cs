// Stand-in for uLua's LuaDLL and LuaTypes: the few calls of the Lua C API that the wraps make.
// luaL_error throws instead of raising a Lua error, since a longjmp must not cross .NET frames; the
// trampoline of LuaScriptMgr hands the message back to Lua.
using System;
using KeraLua;

namespace LuaInterface
{
	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TBOOLEAN = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
	}

	public class LuaException : Exception
	{
		public LuaException(string message) : base(message)
		{
		}
	}

	public static class LuaDLL
	{
		public static int luaL_error(IntPtr L, string message)
		{
			throw new LuaException(message);
		}

		public static LuaTypes lua_type(IntPtr L, int index)
		{
			return (LuaTypes)Lua.FromIntPtr(L).Type(index);
		}

		public static int lua_gettop(IntPtr L)
		{
			return Lua.FromIntPtr(L).GetTop();
		}

		public static double lua_tonumber(IntPtr L, int index)
		{
			return Lua.FromIntPtr(L).ToNumber(index);
		}
	}
}
