/// <summary>
/// Exposes Race.GameHttpRequest to Lua scripts. Register builds one table of static callbacks for
/// methods and one table of getter/setter pairs for fields, then hands both to
/// LuaScriptMgr.RegisterLib under the Lua name "Race.GameHttpRequest". Each callback receives only
/// the Lua state pointer and reads its arguments from the Lua stack by position. It converts them
/// to the C# types the wrapped member expects, calls that member, pushes any result back, and
/// returns how many values it pushed. Field accessors find the target object in stack slot 1, and
/// setters read the new value from slot 3. The only shared state is the cached Type in classType.
/// </summary>
public class Race_GameHttpRequestWrap
{
	/// <summary>
	/// Instances carry no data; every callback Lua reaches is static and works only through the
	/// state pointer it is given.
	/// </summary>
	public Race_GameHttpRequestWrap()
	{
	}

	/// <summary>
	/// Set once when the class is first used, so GetClassType pushes the same Type object on every
	/// call.
	/// </summary>
	private static System.Type classType = typeof(Race.GameHttpRequest);

	/// <summary>
	/// Must run on a live Lua state before any script refers to Race.GameHttpRequest. The strings
	/// here are the names Lua code sees, so renaming one breaks scripts even if the C# member keeps
	/// its name.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Two entries create instances: "New" calls the parameterless constructor and "create"
		// calls the static factory. Each entry pairs a Lua-visible name with the callback that
		// serves it.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("create", create),
			new LuaMethod("writePostInt", writePostInt),
			new LuaMethod("writePostShort", writePostShort),
			new LuaMethod("writePostFloat", writePostFloat),
			new LuaMethod("writePostLong", writePostLong),
			new LuaMethod("writePostChar", writePostChar),
			new LuaMethod("writePostByte", writePostByte),
			new LuaMethod("writePostString", writePostString),
			new LuaMethod("writePostZipString", writePostZipString),
			new LuaMethod("setHeadData", setHeadData),
			new LuaMethod("request", request),
			new LuaMethod("getPostData", getPostData),
			new LuaMethod("copybyte", copybyte),
			new LuaMethod("Md5Sum", Md5Sum),
			new LuaMethod("Md5Byte", Md5Byte),
			new LuaMethod("New", _CreateRace_GameHttpRequest),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every field has both a getter and a setter, so all 13 members listed here can be read
		// and assigned from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("tryCount", get_tryCount, set_tryCount),
			new LuaField("messageId", get_messageId, set_messageId),
			new LuaField("domain", get_domain, set_domain),
			new LuaField("action", get_action, set_action),
			new LuaField("isPost", get_isPost, set_isPost),
			new LuaField("isRefresh", get_isRefresh, set_isRefresh),
			new LuaField("refreshRequestFlag", get_refreshRequestFlag, set_refreshRequestFlag),
			new LuaField("lastRsyncDt", get_lastRsyncDt, set_lastRsyncDt),
			new LuaField("dataLength", get_dataLength, set_dataLength),
			new LuaField("clientVersion", get_clientVersion, set_clientVersion),
			new LuaField("timeOut", get_timeOut, set_timeOut),
			new LuaField("chanal", get_chanal, set_chanal),
			new LuaField("viewHistory", get_viewHistory, set_viewHistory),
		};

		// The name string and the type passed here must stay in step with the casts in every
		// callback below, which all treat slot 1 as a Race.GameHttpRequest.
		LuaScriptMgr.RegisterLib(L, "Race.GameHttpRequest", typeof(Race.GameHttpRequest), regs, fields, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateRace_GameHttpRequest(System.IntPtr L)
	{
		// For a called function, lua_gettop gives the number of values on the stack, which is its
		// argument count. Race.GameHttpRequest.New() gives 0, while New("x") gives 1 and falls to
		// the error branch.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Race.GameHttpRequest obj = new Race.GameHttpRequest();
			LuaScriptMgr.PushObject(L, obj);
			// Returning 1 tells Lua that the one pushed object is the call's result.
			return 1;
		}
		else
		{
			// Any argument is rejected rather than ignored, and the 0 returned after the error
			// reports no results.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: Race.GameHttpRequest.New");
			return 0;
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// One value, the cached Type, is left on the stack, hence the return of 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_tryCount(System.IntPtr L)
	{
		// Slot 1 is the object being indexed, and slot 2 holds the key. The result of GetLuaObject
		// is cast directly, so a non-null object of another C# type throws InvalidCastException
		// here and never reaches the null check.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			// A null object is diagnosed by the Lua type of slot 1. A plain table is reported as
			// lacking the member, and anything else is reported as indexing nil.
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name tryCount");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index tryCount on a nil value");
			}
		}

		// Push chooses the Lua representation from the C# type of the value, and exactly one value
		// is left for Lua.
		LuaScriptMgr.Push(L, obj.tryCount);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_messageId(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		// Same null handling as get_tryCount; only the field and the message text differ, and the
		// same holds for every getter and setter below.
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name messageId");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index messageId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.messageId);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_domain(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name domain");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index domain on a nil value");
			}
		}

		// set_domain fills this field from GetString, so what is pushed here is whatever string
		// was last stored.
		LuaScriptMgr.Push(L, obj.domain);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_action(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name action");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index action on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.action);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isPost(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isPost");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isPost on a nil value");
			}
		}

		// isPost is filled by set_isPost from GetBoolean, so Lua reads back a boolean.
		LuaScriptMgr.Push(L, obj.isPost);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isRefresh(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isRefresh");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isRefresh on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isRefresh);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_refreshRequestFlag(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name refreshRequestFlag");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index refreshRequestFlag on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.refreshRequestFlag);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_lastRsyncDt(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name lastRsyncDt");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index lastRsyncDt on a nil value");
			}
		}

		// Holds the long stored by set_lastRsyncDt, which has any fraction already removed.
		LuaScriptMgr.Push(L, obj.lastRsyncDt);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_dataLength(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataLength");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataLength on a nil value");
			}
		}

		// dataLength is stored and read back as an int.
		LuaScriptMgr.Push(L, obj.dataLength);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_clientVersion(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name clientVersion");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index clientVersion on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.clientVersion);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_timeOut(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name timeOut");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index timeOut on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.timeOut);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_chanal(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name chanal");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index chanal on a nil value");
			}
		}

		// The field is named chanal in both C# and Lua; the getter and setter keys must match that
		// spelling.
		LuaScriptMgr.Push(L, obj.chanal);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_viewHistory(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name viewHistory");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index viewHistory on a nil value");
			}
		}

		// viewHistory holds the string last assigned through set_viewHistory.
		LuaScriptMgr.Push(L, obj.viewHistory);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_tryCount(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name tryCount");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index tryCount on a nil value");
			}
		}

		// For an assignment such as req.tryCount = 3.7 in Lua, the value is in slot 3. The int
		// cast drops the fraction, so 3 is stored.
		obj.tryCount = (int)LuaScriptMgr.GetNumber(L, 3);
		// Setters return 0 because an assignment yields no values to Lua.
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_messageId(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name messageId");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index messageId on a nil value");
			}
		}

		// Converted to uint: a whole value such as 42 is stored unchanged, while 42.5 is cut to
		// 42.
		obj.messageId = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_domain(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name domain");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index domain on a nil value");
			}
		}

		// Reads slot 3 with GetString, whereas the method callbacks below read their string
		// arguments with GetLuaString.
		obj.domain = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_action(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name action");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index action on a nil value");
			}
		}

		obj.action = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isPost(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isPost");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isPost on a nil value");
			}
		}

		// GetBoolean turns the assigned Lua value into the bool that isPost holds.
		obj.isPost = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isRefresh(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isRefresh");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isRefresh on a nil value");
			}
		}

		obj.isRefresh = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_refreshRequestFlag(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name refreshRequestFlag");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index refreshRequestFlag on a nil value");
			}
		}

		// Cast to uint like messageId, so 7.9 is stored as 7.
		obj.refreshRequestFlag = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_lastRsyncDt(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name lastRsyncDt");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index lastRsyncDt on a nil value");
			}
		}

		// Cast to long, so an assigned 1234.6 is stored as 1234.
		obj.lastRsyncDt = (long)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_dataLength(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataLength");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataLength on a nil value");
			}
		}

		// Cast to int; the fraction of a value such as 512.5 is dropped, leaving 512.
		obj.dataLength = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_clientVersion(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name clientVersion");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index clientVersion on a nil value");
			}
		}

		// clientVersion is stored as an int, so a value such as 10.2 becomes 10.
		obj.clientVersion = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_timeOut(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name timeOut");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index timeOut on a nil value");
			}
		}

		// timeOut is stored as an int after the cast drops any fraction.
		obj.timeOut = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_chanal(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name chanal");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index chanal on a nil value");
			}
		}

		// chanal is stored as an int after the cast drops any fraction.
		obj.chanal = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_viewHistory(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name viewHistory");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index viewHistory on a nil value");
			}
		}

		// Read with GetString, like domain and action.
		obj.viewHistory = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int create(System.IntPtr L)
	{
		// Accepts no Lua arguments. It uses the static factory instead of the constructor that New
		// uses, so whatever the factory sets up applies only to objects made through create.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Race.GameHttpRequest o = Race.GameHttpRequest.create();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostInt(System.IntPtr L)
	{
		// The count includes self: req:writePostInt(7) in Lua passes the object and 7, giving 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 is taken as the receiver, and the type name string is given to GetNetObjectSelf
		// for checking it.
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// An argument of 7.8 becomes 7 after the int cast.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.writePostInt(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostShort(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// Whole values inside the short range, such as 300, are passed unchanged.
		short arg0 = (short)LuaScriptMgr.GetNumber(L, 2);
		obj.writePostShort(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostFloat(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// Narrowing to float can round, so 0.1 is passed as the nearest float value.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.writePostFloat(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostLong(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// Cast to long, so any fraction is dropped before writePostLong runs.
		long arg0 = (long)LuaScriptMgr.GetNumber(L, 2);
		obj.writePostLong(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostChar(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// The number is taken as a UTF-16 code unit, so 65 is passed as 'A'.
		char arg0 = (char)LuaScriptMgr.GetNumber(L, 2);
		obj.writePostChar(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostByte(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// Whole values from 0 through 255 pass through as the same byte.
		byte arg0 = (byte)LuaScriptMgr.GetNumber(L, 2);
		obj.writePostByte(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostString(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// The Lua string in slot 2 is handed to writePostString as a C# string.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.writePostString(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int writePostZipString(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// Reads the string the same way as writePostString; only the wrapped method called
		// differs.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.writePostZipString(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setHeadData(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// GetArrayNumber<byte> builds a byte[] from the Lua value in slot 2 before setHeadData
		// receives it.
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		obj.setHeadData(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int request(System.IntPtr L)
	{
		// request takes only self, so the expected count is 1. Nothing is returned to Lua, so any
		// outcome has to be read back through the fields or other members.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		obj.request();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getPostData(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// The single argument is converted to uint, and the array from getPostData is pushed with
		// PushArray as one Lua value.
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 2);
		var o = obj.getPostData(arg0);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int copybyte(System.IntPtr L)
	{
		// Three slots are needed: self and two byte arrays. Both arrays are converted before
		// copybyte runs, and its array result is pushed back as one value.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		byte[] arg1 = LuaScriptMgr.GetArrayNumber<byte>(L, 3);
		var o = obj.copybyte(arg0, arg1);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Md5Sum(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// The string in slot 2 is passed to Md5Sum, and its single result is pushed with Push.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		var o = obj.Md5Sum(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Md5Byte(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameHttpRequest obj = (Race.GameHttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpRequest");
		// Like Md5Sum, but the input is a byte array built from slot 2 instead of a string.
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		var o = obj.Md5Byte(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
