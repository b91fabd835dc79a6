// Stand-in for uLua's small types around the wraps: LuaMethod and LuaField (what a wrap registers),
// the MonoPInvokeCallback and NoToLua attributes, Debugger (logging) and LuaStringBuffer.
using System;
using LuaInterface;

public struct LuaMethod
{
	public string name;
	public LuaCSFunction func;

	public LuaMethod(string name, LuaCSFunction func)
	{
		this.name = name;
		this.func = func;
	}
}

public struct LuaField
{
	public string name;
	public LuaCSFunction getter;
	public LuaCSFunction setter;

	public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
	{
		this.name = name;
		this.getter = getter;
		this.setter = setter;
	}
}

public static class Debugger
{
	public static bool isOpenLog = true;

	public static void Log(string str)
	{
		if (isOpenLog)
		{
			UnityEngine.Debug.Log(str);
		}
	}

	public static void Log(string str, params object[] args)
	{
		Log(string.Format(str, args));
	}

	public static void LogError(string str, params object[] args)
	{
		UnityEngine.Debug.LogError(string.Format(str, args));
	}
}

/// <summary>
/// This stub's LuaStringBuffer is empty, while uLua's holds the bytes of a Lua string.
/// </summary>
public class LuaStringBuffer
{
}

namespace LuaInterface
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class NoToLuaAttribute : Attribute
	{
	}
}
