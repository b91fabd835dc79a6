/*
 * Exposes the Renvonor.SReader reader class to Lua scripts through LuaInterface. Register builds a
 * table of static methods and a table of field accessors and passes both to
 * LuaScriptMgr.RegisterLib, and from then on a Lua call on the class lands in one of these static
 * functions with the Lua state L. Each function reads its arguments from the Lua stack, forwards
 * them to the SReader member of the same name, pushes the result back onto the stack and returns
 * how many values it pushed. Instance wrappers expect the reader itself in stack slot 1, so Lua
 * must call them with colon syntax; Create, CreateWithGZip, CreateWithOutZip, New and GetClassType
 * take no reader.
 */
using System;
using LuaInterface;

public class Renvonor_SReaderWrap
{
	/// <summary>
	/// The Type is computed once, when the class is first used, so GetClassType only pushes this
	/// cached value.
	/// </summary>
	static Type classType = typeof(Renvonor.SReader);

	/// <summary>
	/// Must run against a Lua state before any script touches Renvonor.SReader. The two tables
	/// below are built here and handed to RegisterLib, and this class keeps no reference to them.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry binds a Lua-visible name to the static wrapper that serves it. Lowercase
		// names such as readByte, readInt and readString are separate entries with separate
		// wrappers, so Lua sees them as methods distinct from ReadByte, ReadInt and ReadString.
		// The constructor wrapper is reached from Lua under the name New.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Create", Create),
			new LuaMethod("CreateWithGZip", CreateWithGZip),
			new LuaMethod("CreateWithOutZip", CreateWithOutZip),
			new LuaMethod("Close", Close),
			new LuaMethod("Reset", Reset),
			new LuaMethod("CheckSize", CheckSize),
			new LuaMethod("ReadCommon", ReadCommon),
			new LuaMethod("ReadBytes", ReadBytes),
			new LuaMethod("ReadByte", ReadByte),
			new LuaMethod("ReadSbyte", ReadSbyte),
			new LuaMethod("readByte", readByte),
			new LuaMethod("ReadBoolean", ReadBoolean),
			new LuaMethod("readBoolean", readBoolean),
			new LuaMethod("ReadSByte", ReadSByte),
			new LuaMethod("ReadShort", ReadShort),
			new LuaMethod("readShort", readShort),
			new LuaMethod("ReadUShort", ReadUShort),
			new LuaMethod("SkipShort", SkipShort),
			new LuaMethod("Move", Move),
			new LuaMethod("ReadInt", ReadInt),
			new LuaMethod("readInt", readInt),
			new LuaMethod("SkipInt", SkipInt),
			new LuaMethod("ReadLong", ReadLong),
			new LuaMethod("ReadULong", ReadULong),
			new LuaMethod("readLong", readLong),
			new LuaMethod("SkipLong", SkipLong),
			new LuaMethod("ReadFloat", ReadFloat),
			new LuaMethod("readFloat", readFloat),
			new LuaMethod("SkipFloat", SkipFloat),
			new LuaMethod("ReadByteArray", ReadByteArray),
			new LuaMethod("ReadByteArray2", ReadByteArray2),
			new LuaMethod("ReadByteArray3", ReadByteArray3),
			new LuaMethod("ReadByteArray4", ReadByteArray4),
			new LuaMethod("ReadShortArray", ReadShortArray),
			new LuaMethod("ReadShortArray2", ReadShortArray2),
			new LuaMethod("ReadShortArray3", ReadShortArray3),
			new LuaMethod("ReadShortArray4", ReadShortArray4),
			new LuaMethod("ReadIntArray", ReadIntArray),
			new LuaMethod("SkipIntArray", SkipIntArray),
			new LuaMethod("ReadIntArray2", ReadIntArray2),
			new LuaMethod("ReadIntArray3", ReadIntArray3),
			new LuaMethod("ReadIntArray4", ReadIntArray4),
			new LuaMethod("ReadVector3", ReadVector3),
			new LuaMethod("ReadVector2", ReadVector2),
			new LuaMethod("ReadVector3List", ReadVector3List),
			new LuaMethod("ReadFloatArray", ReadFloatArray),
			new LuaMethod("ReadFloatArray2", ReadFloatArray2),
			new LuaMethod("ReadFloatArray3", ReadFloatArray3),
			new LuaMethod("ReadFloatArray4", ReadFloatArray4),
			new LuaMethod("SkipString", SkipString),
			new LuaMethod("ReadString", ReadString),
			new LuaMethod("readString", readString),
			new LuaMethod("SkipBytes", SkipBytes),
			new LuaMethod("ReadInts", ReadInts),
			new LuaMethod("New", _CreateRenvonor_SReader),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field pairs a getter with a setter. Bytes, index and length get null setters, so
		// Lua can read them but there is no wrapper through which to assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("isXDFile", get_isXDFile, set_isXDFile),
			new LuaField("Version", get_Version, set_Version),
			new LuaField("Desc", get_Desc, set_Desc),
			new LuaField("RecordCount", get_RecordCount, set_RecordCount),
			new LuaField("Bytes", get_Bytes, null),
			new LuaField("index", get_index, null),
			new LuaField("length", get_length, null),
		};

		// This publishes the methods and fields under the global name Renvonor.SReader with object
		// as the base type. The name string must stay in step with the one passed to
		// GetNetObjectSelf in each method and with the one in the error messages.
		LuaScriptMgr.RegisterLib(L, "Renvonor.SReader", typeof(Renvonor.SReader), regs, fields, typeof(object));
	}

	/// <summary>
	/// The attribute marks the method as a native callback target, which ahead-of-time compiled
	/// Mono builds need before a static method can be handed to Lua as a C function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRenvonor_SReader(IntPtr L)
	{
		// For a fresh call, lua_gettop equals the number of arguments Lua passed.
		int count = LuaDLL.lua_gettop(L);

		// Only the argument-free form is accepted. Renvonor.SReader.New() passes zero values and
		// gets a reader. Renvonor.SReader:New() passes the class table as an argument, so count is
		// 1 and the call falls through to the error.
		if (count == 0)
		{
			Renvonor.SReader obj = new Renvonor.SReader();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// luaL_error raises a Lua error and does not come back here normally, so the return after
		// it only satisfies the C# compiler.
		LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SReader.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type as a single value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isXDFile(IntPtr L)
	{
		// Getters receive the reader in slot 1. The cast leaves a null result as a null reader,
		// while any other non-SReader object would make the cast throw.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		// A null reader is reported in one of two ways. When slot 1 is a Lua table, the name is
		// treated as an unknown member; otherwise slot 1 is taken to be nil. Both paths raise a
		// Lua error, so the Push below runs only with a real reader.
		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isXDFile");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isXDFile on a nil value");
			}
		}

		// Pushes one value, a Lua boolean, and returns the count 1.
		LuaScriptMgr.Push(L, obj.isXDFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Version(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Version");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Version on a nil value");
			}
		}

		// Version is a number on the Lua side and is stored back as an int by set_Version.
		LuaScriptMgr.Push(L, obj.Version);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Desc(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Desc");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Desc on a nil value");
			}
		}

		// Desc is pushed as a string and comes back through GetString in set_Desc.
		LuaScriptMgr.Push(L, obj.Desc);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RecordCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name RecordCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index RecordCount on a nil value");
			}
		}

		// RecordCount is stored as an int and written back with the same truncation as Version.
		LuaScriptMgr.Push(L, obj.RecordCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Bytes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Bytes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Bytes on a nil value");
			}
		}

		// Bytes goes out through PushArray rather than Push, the same route this wrapper uses for
		// every array result.
		LuaScriptMgr.PushArray(L, obj.Bytes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name index");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index index on a nil value");
			}
		}

		// index is pushed as a plain number. It has no setter in the field table, so Lua code can
		// only read it.
		LuaScriptMgr.Push(L, obj.index);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_length(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name length");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index length on a nil value");
			}
		}

		// length is read-only for the same reason as index.
		LuaScriptMgr.Push(L, obj.length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isXDFile(IntPtr L)
	{
		// Setters use the same null check as the getters before the value is touched.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isXDFile");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isXDFile on a nil value");
			}
		}

		// The new value is taken from slot 3, after the reader in slot 1 and the field name in
		// slot 2. Nothing is pushed, so 0 is returned.
		obj.isXDFile = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Version(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Version");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Version on a nil value");
			}
		}

		// The (int) cast drops any fraction toward zero, so assigning 3.9 stores 3 and -2.7 stores
		// -2.
		obj.Version = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Desc(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Desc");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Desc on a nil value");
			}
		}

		// GetString reads slot 3 as a C# string before it is assigned to Desc.
		obj.Desc = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RecordCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name RecordCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index RecordCount on a nil value");
			}
		}

		// Same truncation as Version: assigning 12.5 stores 12.
		obj.RecordCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Two one-argument overloads are tried in order, a byte array first and then a string. Any
		// other argument count, or an argument matching neither type, falls through to the error
		// below.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(byte[])))
		{
			// GetArrayNumber<byte> converts the Lua value into a byte[] for the byte overload of
			// Create.
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
			Renvonor.SReader o = Renvonor.SReader.Create(arg0);
			// PushObject hands the new reader to Lua as an object, so scripts call its methods
			// with colon syntax.
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string arg0 = LuaScriptMgr.GetString(L, 1);
			Renvonor.SReader o = Renvonor.SReader.Create(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SReader.Create");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateWithGZip(IntPtr L)
	{
		// CheckArgsCount requires exactly one argument. The path is read with GetLuaString,
		// whereas Create uses GetString.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Renvonor.SReader o = Renvonor.SReader.CreateWithGZip(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateWithOutZip(IntPtr L)
	{
		// Same one-string contract as CreateWithGZip, forwarded to CreateWithOutZip instead.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Renvonor.SReader o = Renvonor.SReader.CreateWithOutZip(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		// The single counted argument is the reader itself, so Lua writes reader:Close().
		// GetNetObjectSelf fetches slot 1 as an SReader.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		obj.Close();
		// Nothing is pushed, so the Lua caller receives no values.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Like Close, takes only the reader and returns nothing to Lua.
		obj.Reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckSize(IntPtr L)
	{
		// Two slots are required: the reader and the size to check. The bool result is pushed as
		// one value.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The size is cast to int, so 7.9 is checked as 7.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool o = obj.CheckSize(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadCommon(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// ReadCommon yields another SReader, which is pushed as an object so Lua can keep calling
		// reader methods on the result.
		Renvonor.SReader o = obj.ReadCommon();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadBytes(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// With two slots (reader, count), the bytes read come back as one array.
		if (count == 2)
		{
			Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			byte[] o = obj.ReadBytes(arg0);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		else if (count == 3)
		{
			Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			// GetNetObject fetches slot 3 as a byte[] object, which becomes the starting value of
			// the ref argument.
			byte[] arg1 = (byte[])LuaScriptMgr.GetNetObject(L, 3, typeof(byte[]));
			bool o = obj.ReadBytes(arg0, ref arg1);
			LuaScriptMgr.Push(L, o);
			LuaScriptMgr.PushArray(L, arg1);
			return 2;
		}

		// Any count other than 2 or 3, including a bare r:ReadBytes() with only the reader, ends
		// here.
		LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.SReader.ReadBytes");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The byte is pushed as a single Lua number.
		byte o = obj.ReadByte();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadSbyte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// ReadSbyte and ReadSByte are both registered, and each forwards to the SReader member
		// with the same spelling.
		sbyte o = obj.ReadSbyte();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readByte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// readByte is a distinct SReader member from ReadByte, and this wrapper calls the
		// lowercase one.
		byte o = obj.readByte();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadBoolean(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		bool o = obj.ReadBoolean();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readBoolean(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Forwards to the lowercase readBoolean, not ReadBoolean.
		bool o = obj.readBoolean();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadSByte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		sbyte o = obj.ReadSByte();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The pattern for scalar reads is fixed: only the reader in slot 1, one value pushed, 1
		// returned.
		short o = obj.ReadShort();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		short o = obj.readShort();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The ushort result is pushed as one value, like the signed reads.
		ushort o = obj.ReadUShort();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The Skip wrappers push the SReader that the call returns, so Lua can call further reader
		// methods on the returned value.
		Renvonor.SReader o = obj.SkipShort();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Move(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Move takes a count from slot 2, cast to int with any fraction dropped, and returns
		// nothing to Lua.
		obj.Move(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		int o = obj.ReadInt();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		int o = obj.readInt();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Same shape as SkipShort: the reader is the only argument and a reader is pushed back.
		Renvonor.SReader o = obj.SkipInt();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadLong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		long o = obj.ReadLong();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadULong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The ulong result is handed to the Push overload for ulong.
		ulong o = obj.ReadULong();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readLong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		long o = obj.readLong();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipLong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Returns an SReader to Lua, like the other Skip wrappers.
		Renvonor.SReader o = obj.SkipLong();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloat(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		float o = obj.ReadFloat();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readFloat(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		float o = obj.readFloat();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipFloat(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Pushes the returned SReader so calls can continue from it.
		Renvonor.SReader o = obj.SkipFloat();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByteArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Flat arrays are pushed through PushArray as one value.
		byte[] o = obj.ReadByteArray();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByteArray2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Jagged arrays of any depth go through the same PushArray call as flat ones;
		// ReadByteArray3 and ReadByteArray4 differ only in how deep the nesting is.
		byte[][] o = obj.ReadByteArray2();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByteArray3(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		byte[][][] o = obj.ReadByteArray3();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByteArray4(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		byte[][][][] o = obj.ReadByteArray4();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShortArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The short-array family mirrors the byte-array family, with depth 1 to 4.
		short[] o = obj.ReadShortArray();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShortArray2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		short[][] o = obj.ReadShortArray2();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShortArray3(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		short[][][] o = obj.ReadShortArray3();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShortArray4(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		short[][][][] o = obj.ReadShortArray4();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadIntArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Pushed through PushArray like the other flat arrays.
		int[] o = obj.ReadIntArray();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipIntArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Unlike ReadIntArray, this returns a reader rather than the values.
		Renvonor.SReader o = obj.SkipIntArray();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadIntArray2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The int-array family runs to depth 4, like the byte and short families.
		int[][] o = obj.ReadIntArray2();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadIntArray3(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		int[][][] o = obj.ReadIntArray3();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadIntArray4(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		int[][][][] o = obj.ReadIntArray4();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadVector3(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The UnityEngine.Vector3 struct is pushed through its own Push overload as a single
		// value.
		UnityEngine.Vector3 o = obj.ReadVector3();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadVector2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Vector2 is handled the same way as Vector3.
		UnityEngine.Vector2 o = obj.ReadVector2();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadVector3List(IntPtr L)
	{
		// Two slots are required: the reader and a flag.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		// The bool in slot 2 is passed straight through. The List result goes out with PushObject
		// rather than PushArray, unlike the array reads.
		System.Collections.Generic.List<UnityEngine.Vector3> o = obj.ReadVector3List(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloatArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The float-array family mirrors the int-array family, with depth 1 to 4.
		float[] o = obj.ReadFloatArray();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloatArray2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		float[][] o = obj.ReadFloatArray2();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloatArray3(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		float[][][] o = obj.ReadFloatArray3();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloatArray4(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		float[][][][] o = obj.ReadFloatArray4();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Pushes the returned SReader, like the other Skip wrappers.
		Renvonor.SReader o = obj.SkipString();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The string result is pushed as one value.
		string o = obj.ReadString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int readString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// Calls the lowercase readString, a separate SReader member from ReadString.
		string o = obj.readString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkipBytes(IntPtr L)
	{
		// Two slots are required: the reader and a byte count. Nothing is pushed, unlike the other
		// Skip wrappers, which push a reader.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SkipBytes(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadInts(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.SReader obj = (Renvonor.SReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Renvonor.SReader");
		// The count is cast to int before the call, so r:ReadInts(4.7) asks for 4 values. The
		// resulting int[] is pushed with PushArray.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int[] o = obj.ReadInts(arg0);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
}
