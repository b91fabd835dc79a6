/*
 * Exposes Renvonor.SWriter to Lua scripts. Register builds a table of callbacks plus one field
 * getter and installs it through LuaScriptMgr, and each later Lua call lands in one static
 * callback here. Every instance callback follows the same path: check or count the stack, fetch
 * the writer from slot 1, convert the remaining Lua values to the C# parameter types, call the
 * matching SWriter member, and push any result back. Overloaded members pick one overload by stack
 * size alone, never by argument type. Between calls the only state kept is the cached Type object.
 */
using System;
using Renvonor;
using LuaInterface;

/// <summary>
/// Lua binding for Renvonor.SWriter. Each callback reads its arguments from the Lua stack starting
/// at index 1 (the writer itself) and returns how many values it pushed back.
/// </summary>
public class Renvonor_SWriterWrap
{
	/// <summary>
	/// Nothing in this binding needs an instance; every member it registers is static.
	/// </summary>
	public Renvonor_SWriterWrap()
	{
	}

	/// <summary>
	/// Cached once and pushed unchanged by GetClassType on every call, so Lua always receives the
	/// same Type object.
	/// </summary>
	private static Type classType = typeof(Renvonor.SWriter);

	/// <summary>
	/// Publishes the methods and the read-only length field under the global name
	/// "Renvonor.SWriter", with System.Object as the base, so Lua sees no members beyond these.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each string is the name Lua scripts call. Every entry pairs it with the callback of the
		// same name, except New, which maps to _CreateRenvonor_SWriter and the parameterless
		// SWriter constructor.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Create", Create),
			new LuaMethod("GetData", GetData),
			new LuaMethod("GetCloneData", GetCloneData),
			new LuaMethod("GetOrgData", GetOrgData),
			new LuaMethod("GetCloneReader", GetCloneReader),
			new LuaMethod("GetOrgReader", GetOrgReader),
			new LuaMethod("TrimData", TrimData),
			new LuaMethod("WriteByte", WriteByte),
			new LuaMethod("WriteBool", WriteBool),
			new LuaMethod("WriteShort", WriteShort),
			new LuaMethod("WriteUShort", WriteUShort),
			new LuaMethod("WriteInt", WriteInt),
			new LuaMethod("WriteFloat", WriteFloat),
			new LuaMethod("WriteLong", WriteLong),
			new LuaMethod("WriteULong", WriteULong),
			new LuaMethod("WriteVector3", WriteVector3),
			new LuaMethod("WriteIntArray", WriteIntArray),
			new LuaMethod("WriteIntArray2", WriteIntArray2),
			new LuaMethod("WriteLongArray", WriteLongArray),
			new LuaMethod("WriteFloatArray", WriteFloatArray),
			new LuaMethod("WriteFloatArray2", WriteFloatArray2),
			new LuaMethod("WriteString", WriteString),
			new LuaMethod("WriteBytes", WriteBytes),
			new LuaMethod("Close", Close),
			new LuaMethod("Clear", Clear),
			new LuaMethod("Seek", Seek),
			new LuaMethod("New", _CreateRenvonor_SWriter),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Only a getter is supplied, and get_length reads SWriter.length again each time Lua
		// indexes it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("length", get_length, null),
		};

		LuaScriptMgr.RegisterLib(L, "Renvonor.SWriter", typeof(Renvonor.SWriter), methods, fields, typeof(System.Object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateRenvonor_SWriter(IntPtr L)
	{
		// The count is the whole stack. Only a call with nothing on it builds a writer; any
		// argument at all, even an explicit nil, falls into the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Renvonor.SWriter obj = new Renvonor.SWriter();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SWriter.New");
		}

		// luaL_error raises a Lua error, so this return mainly meets C#'s rule that every path
		// yields a value.
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_length(IntPtr L)
	{
		// Slot 1 holds the value being indexed. When it yields no SWriter, the error text depends
		// on its Lua type: a table gives the unknown-member message, and anything else gives the
		// nil-index message.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SWriter obj = (Renvonor.SWriter)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name length");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index length on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.length);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		// Create is registered as a static member, so the stack holds only its own arguments. Zero
		// arguments selects SWriter.Create(), and one selects Create(int).
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Renvonor.SWriter o = Renvonor.SWriter.Create();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 1)
		{
			// The cast drops the fractional part toward zero, so Create(10.9) passes 10 and
			// Create(-1.5) passes -1.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			Renvonor.SWriter o = Renvonor.SWriter.Create(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SWriter.Create");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		byte[] o = obj.GetData();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCloneData(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The count includes the writer itself. A count of 1 selects the parameterless
		// GetCloneData, and 2 selects the int overload with its argument in slot 2. For example,
		// w:GetCloneData(8) arrives with count 2.
		if (count == 1)
		{
			Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
			byte[] o = obj.GetCloneData();
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		else if (count == 2)
		{
			Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
			// Truncated like every int in this file, so 8.7 passes 8.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			byte[] o = obj.GetCloneData(arg0);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SWriter.GetCloneData");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetOrgData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		byte[] o = obj.GetOrgData();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCloneReader(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// GetCloneReader makes the same count-based choice as GetCloneData. The result is pushed
		// with PushObject rather than PushArray, so Lua receives the SReader object itself rather
		// than a byte array.
		if (count == 1)
		{
			Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
			Renvonor.SReader o = obj.GetCloneReader();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 2)
		{
			Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			Renvonor.SReader o = obj.GetCloneReader(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SWriter.GetCloneReader");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetOrgReader(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		Renvonor.SReader o = obj.GetOrgReader();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TrimData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// TrimData takes exactly the writer and one number, which is truncated to int, so 4.5
		// trims with 4.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.TrimData(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteByte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// The cast keeps only the integer part, so 65.9 writes 65. The number is not range-checked
		// before the cast.
		byte arg0 = (byte)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteByte(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteBool(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.WriteBool(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// The short, ushort, int, long and ulong writers all use this same pattern: a plain cast
		// from GetNumber's result, with any fraction discarded.
		short arg0 = (short)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteShort(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteUShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		ushort arg0 = (ushort)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteUShort(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteInt(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteFloat(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// Narrowing to float keeps about seven significant digits, so a value such as 0.1 is
		// stored as the nearest float rather than the exact number passed in.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteFloat(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteLong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		long arg0 = (long)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteLong(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteULong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteULong(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteVector3(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// GetVector3 converts slot 2 into a UnityEngine.Vector3 value before the writer receives
		// it.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.WriteVector3(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteIntArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// Slot 2 is converted into a new int[] before the call. The int returned by WriteIntArray
		// is the only value pushed back, so Lua receives one number. The other array writers
		// follow this same pattern.
		int[] arg0 = LuaScriptMgr.GetArrayNumber<int>(L, 2);
		int o = obj.WriteIntArray(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteIntArray2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// The jagged overloads read slot 2 with GetArrayObject as an array of inner arrays, unlike
		// the flat arrays read with GetArrayNumber.
		int[][] arg0 = LuaScriptMgr.GetArrayObject<int[]>(L, 2);
		int o = obj.WriteIntArray2(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteLongArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		long[] arg0 = LuaScriptMgr.GetArrayNumber<long>(L, 2);
		int o = obj.WriteLongArray(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteFloatArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		float[] arg0 = LuaScriptMgr.GetArrayNumber<float>(L, 2);
		int o = obj.WriteFloatArray(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteFloatArray2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		float[][] arg0 = LuaScriptMgr.GetArrayObject<float[]>(L, 2);
		int o = obj.WriteFloatArray2(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.WriteString(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteBytes(IntPtr L)
	{
		// A count of 2 passes only the byte array, and a count of 3 adds an int from slot 3 for
		// the two-parameter WriteBytes overload. Any other count raises the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
			obj.WriteBytes(arg0);
			return 0;
		}
		else if (count == 3)
		{
			Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
			obj.WriteBytes(arg0, arg1);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SWriter.WriteBytes");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		// Close, Clear and Seek push nothing back, so each returns 0 and Lua gets no results from
		// them.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Seek(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SWriter obj = (Renvonor.SWriter)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SWriter");
		// The position is truncated to int, so Seek(3.9) seeks to 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.Seek(arg0);
		return 0;
	}
}
