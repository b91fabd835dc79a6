/// <summary>
/// Exposes a HomeSceneCameraControl2 component to Lua scripts run through LuaInterface and
/// LuaScriptMgr. Register gives the Lua state two tables. The first holds method callbacks: five
/// instance methods, the New stub, GetClassType and the __eq metamethod. The second holds sixteen
/// field getter/setter pairs. Each callback follows the Lua C-function contract: it reads its
/// arguments from the stack of L, acts on the component, pushes any results and returns how many it
/// pushed. The only state shared between callbacks is the cached Type in classType.
/// </summary>
public class HomeSceneCameraControl2Wrap
{
	/// <summary>
	/// Every member below is static, so an instance of the wrapper carries no state.
	/// </summary>
	public HomeSceneCameraControl2Wrap()
    {
    }

	/// <summary>
	/// Computed once when the class is first used, then handed back unchanged on every GetClassType
	/// call.
	/// </summary>
	private static System.Type classType = typeof(HomeSceneCameraControl2);

    /// <summary>
    /// Builds the name-to-callback tables and registers them on the Lua state L. The quoted strings
    /// are the names Lua code uses, so changing a string changes the script-facing API even if no
    /// C# name changes.
    /// </summary>
    public static void Register(System.IntPtr L)
    {
		// The string in each entry is the Lua-side method name and the delegate is the C# callback
		// it runs. "New" maps to a stub that raises an error. "__eq" installs the Lua equality
		// metamethod, so == between two wrapped values is decided by Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
            new LuaMethod("changeModeEnd", new LuaInterface.LuaCSFunction(changeModeEnd)),
            new LuaMethod("cleanDelegateList", new LuaInterface.LuaCSFunction(cleanDelegateList)),
            new LuaMethod("setCanRotate", new LuaInterface.LuaCSFunction(setCanRotate)),
            new LuaMethod("setCanMove", new LuaInterface.LuaCSFunction(setCanMove)),
            new LuaMethod("setBlurEnabled", new LuaInterface.LuaCSFunction(setBlurEnabled)),
            new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateHomeSceneCameraControl2)),
            new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
            new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq)),
		};
		
		// Each entry pairs a getter with a setter. A Lua read such as cam.rotate_xSpeed goes
		// through the getter, and a write such as cam.rotate_xSpeed = 2 goes through the setter.
		LuaField[] fields = new LuaField[]
		{
            new LuaField("onUpDate", new LuaInterface.LuaCSFunction(get_onUpDate), new LuaInterface.LuaCSFunction(set_onUpDate)),
            new LuaField("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target)),
            new LuaField("rotate_xSpeed", new LuaInterface.LuaCSFunction(get_rotate_xSpeed), new LuaInterface.LuaCSFunction(set_rotate_xSpeed)),
            new LuaField("rotate_ySpeed", new LuaInterface.LuaCSFunction(get_rotate_ySpeed), new LuaInterface.LuaCSFunction(set_rotate_ySpeed)),
            new LuaField("rotate_xMinLimit", new LuaInterface.LuaCSFunction(get_rotate_xMinLimit), new LuaInterface.LuaCSFunction(set_rotate_xMinLimit)),
            new LuaField("rotate_xMaxLimit", new LuaInterface.LuaCSFunction(get_rotate_xMaxLimit), new LuaInterface.LuaCSFunction(set_rotate_xMaxLimit)),
            new LuaField("rotate_yMinLimit", new LuaInterface.LuaCSFunction(get_rotate_yMinLimit), new LuaInterface.LuaCSFunction(set_rotate_yMinLimit)),
            new LuaField("rotate_yMaxLimit", new LuaInterface.LuaCSFunction(get_rotate_yMaxLimit), new LuaInterface.LuaCSFunction(set_rotate_yMaxLimit)),
            new LuaField("move_xSpeed", new LuaInterface.LuaCSFunction(get_move_xSpeed), new LuaInterface.LuaCSFunction(set_move_xSpeed)),
            new LuaField("move_ySpeed", new LuaInterface.LuaCSFunction(get_move_ySpeed), new LuaInterface.LuaCSFunction(set_move_ySpeed)),
            new LuaField("move_xMinLimit", new LuaInterface.LuaCSFunction(get_move_xMinLimit), new LuaInterface.LuaCSFunction(set_move_xMinLimit)),
            new LuaField("move_xMaxLimit", new LuaInterface.LuaCSFunction(get_move_xMaxLimit), new LuaInterface.LuaCSFunction(set_move_xMaxLimit)),
            new LuaField("move_zMinLimit", new LuaInterface.LuaCSFunction(get_move_zMinLimit), new LuaInterface.LuaCSFunction(set_move_zMinLimit)),
            new LuaField("move_zMaxLimit", new LuaInterface.LuaCSFunction(get_move_zMaxLimit), new LuaInterface.LuaCSFunction(set_move_zMaxLimit)),
            new LuaField("scalePara", new LuaInterface.LuaCSFunction(get_scalePara), new LuaInterface.LuaCSFunction(set_scalePara)),
            new LuaField("animDuration", new LuaInterface.LuaCSFunction(get_animDuration), new LuaInterface.LuaCSFunction(set_animDuration)),
		};

        // Registers the tables under the global name HomeSceneCameraControl2 and names
        // UnityEngine.MonoBehaviour as the base type of the Lua-side class.
        LuaScriptMgr.RegisterLib(L, "HomeSceneCameraControl2", typeof(HomeSceneCameraControl2), regs, fields, typeof(UnityEngine.MonoBehaviour));
    }
	
	/// <summary>
	/// Backs HomeSceneCameraControl2.New. It raises a Lua error instead of constructing anything,
	/// so Lua scripts can only work with instances that already exist on the C# side.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateHomeSceneCameraControl2(System.IntPtr L)
	{
		LuaInterface.LuaDLL.luaL_error(L, "HomeSceneCameraControl2 class does not have a constructor function");
		return 0;
	}
	
	/// <summary>
	/// Pushes the cached Type and returns 1, telling Lua that exactly one result is on the stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	/// <summary>
	/// Reads the onUpDate field. The getters below repeat this exact shape: fetch the component
	/// from slot 1, report an error if it is missing, push the field and return 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpDate(System.IntPtr L)
	{
		// GetLuaObject maps the value at slot 1 back to the C# object it wraps. The direct cast
		// that follows throws InvalidCastException for a non-null object of another type, so only
		// a HomeSceneCameraControl2 or null reaches the null check.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		// A null here means slot 1 holds no component. luaL_error raises a Lua error in the
		// calling script with one of the two messages chosen below.
		if(obj == null)
		{
			// lua_type decides which message is used. A plain Lua table gets "unknown member
			// name"; any other value, nil included, gets "attempt to index ... on a nil value".
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onUpDate");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onUpDate on a nil value");
			}
		}
		// PushObject is used here because the field is a List<EventDelegate>, which goes to Lua as
		// a general .NET object rather than as a number or a Unity object.
		LuaScriptMgr.PushObject(L, obj.onUpDate);
		return 1;
	}
	
	/// <summary>
	/// Same lookup and error path as get_onUpDate. The Transform is pushed through the Push
	/// overload matching its static type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name target");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index target on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.target);
		return 1;
	}
	
	/// <summary>
	/// The float getters push the field as a Lua number. A float widens to double exactly, so a
	/// stored 0.1f reads back in Lua as 0.100000001490116..., not 0.1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotate_xSpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_xSpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_xSpeed on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.rotate_xSpeed);
		return 1;
	}
	
	/// <summary>
	/// Only slot 1 is read. The key at slot 2 is ignored because each callback serves exactly one
	/// field, fixed by the entry in Register.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotate_ySpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_ySpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_ySpeed on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.rotate_ySpeed);
		return 1;
	}
	
	/// <summary>
	/// Returns the stored limit as-is. Reading it does not compare it with rotate_xMaxLimit or
	/// clamp it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotate_xMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_xMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_xMinLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.rotate_xMinLimit);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotate_xMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_xMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_xMaxLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.rotate_xMaxLimit);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotate_yMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_yMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_yMinLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.rotate_yMinLimit);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotate_yMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_yMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_yMaxLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.rotate_yMaxLimit);
		return 1;
	}
	
	/// <summary>
	/// The move_* getters match the rotate_* ones. Each returns 1 after pushing a single number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_move_xSpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_xSpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_xSpeed on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.move_xSpeed);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_move_ySpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_ySpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_ySpeed on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.move_ySpeed);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_move_xMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_xMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_xMinLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.move_xMinLimit);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_move_xMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_xMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_xMaxLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.move_xMaxLimit);
		return 1;
	}
	
	/// <summary>
	/// Note that the move limits are exposed for x and z, while the speeds are for x and y. The
	/// field names registered in Register follow the component's members exactly.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_move_zMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_zMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_zMinLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.move_zMinLimit);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_move_zMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_zMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_zMaxLimit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.move_zMaxLimit);
		return 1;
	}
	
	/// <summary>
	/// scalePara follows the same float path as the other numeric getters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scalePara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name scalePara");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index scalePara on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.scalePara);
		return 1;
	}
	
	/// <summary>
	/// animDuration is the last getter. Like the rest, it pushes exactly one value and returns 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_animDuration(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name animDuration");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index animDuration on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.animDuration);
		return 1;
	}
	
	/// <summary>
	/// Writes the onUpDate field. The setters below share this shape: same lookup and error path as
	/// the getters, then the value is read from slot 3.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpDate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onUpDate");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onUpDate on a nil value");
			}
		}
		// The value sits at slot 3 because a Lua field assignment reaches the setter as (object,
		// key, value). GetNetObject is asked for a List<EventDelegate> at that slot before the
		// cast.
		obj.onUpDate = (System.Collections.Generic.List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<EventDelegate>));
		// Returns 0 because an assignment gives Lua no results.
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name target");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index target on a nil value");
			}
		}
		// GetUnityObject is asked for a Transform at slot 3, so the new target is read as a Unity
		// object, not as a general .NET one.
		obj.target = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotate_xSpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_xSpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_xSpeed on a nil value");
			}
		}
		// GetNumber yields a double, and the cast narrows it to float. 2.5 stays 2.5, and 0.1
		// becomes the nearest float, 0.100000001... A value beyond float range such as 1e39
		// becomes positive infinity, since C# float conversion is unchecked.
		obj.rotate_xSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotate_ySpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_ySpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_ySpeed on a nil value");
			}
		}
		obj.rotate_ySpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotate_xMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_xMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_xMinLimit on a nil value");
			}
		}
		// Nothing here keeps rotate_xMinLimit at or below rotate_xMaxLimit. Setting the min to 30
		// while the max is 10 stores 30 as given.
		obj.rotate_xMinLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotate_xMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_xMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_xMaxLimit on a nil value");
			}
		}
		obj.rotate_xMaxLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotate_yMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_yMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_yMinLimit on a nil value");
			}
		}
		// The y limits get the same treatment as the x limits: no ordering or range check, just
		// the narrowing cast.
		obj.rotate_yMinLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotate_yMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name rotate_yMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index rotate_yMaxLimit on a nil value");
			}
		}
		obj.rotate_yMaxLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_move_xSpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_xSpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_xSpeed on a nil value");
			}
		}
		// Speeds are stored without a sign or range check, so a negative number such as -3 is kept
		// as -3.0f.
		obj.move_xSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_move_ySpeed(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_ySpeed");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_ySpeed on a nil value");
			}
		}
		obj.move_ySpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_move_xMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_xMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_xMinLimit on a nil value");
			}
		}
		// The move limits are independent writes. To shift a range safely from Lua, the order of
		// writes is up to the script, since each setter checks nothing against its partner.
		obj.move_xMinLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_move_xMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_xMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_xMaxLimit on a nil value");
			}
		}
		obj.move_xMaxLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_move_zMinLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_zMinLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_zMinLimit on a nil value");
			}
		}
		obj.move_zMinLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_move_zMaxLimit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name move_zMaxLimit");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index move_zMaxLimit on a nil value");
			}
		}
		// move_zMaxLimit is narrowed to float exactly like move_zMinLimit.
		obj.move_zMaxLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scalePara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name scalePara");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index scalePara on a nil value");
			}
		}
		// scalePara is stored unchanged apart from the double-to-float narrowing.
		obj.scalePara = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_animDuration(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)o;
		if(obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name animDuration");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index animDuration on a nil value");
			}
		}
		// A zero or negative animDuration is stored as given, because this setter applies no range
		// check.
		obj.animDuration = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	/// <summary>
	/// Calls changeModeEnd on the component. CheckArgsCount(L, 1) counts the component itself, so
	/// Lua calls this as cam:changeModeEnd() with no further arguments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int changeModeEnd(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetUnityObjectSelf fetches slot 1 as the component the method is invoked on.
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeSceneCameraControl2");
		// The call's result, if any, is not passed back, and the method returns 0 Lua results.
		obj.changeModeEnd();
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int cleanDelegateList(System.IntPtr L)
	{
		// Same one-argument check as changeModeEnd: only the component is expected on the stack.
		LuaScriptMgr.CheckArgsCount(L, 1);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeSceneCameraControl2");
		obj.cleanDelegateList();
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setCanRotate(System.IntPtr L)
	{
		// Expects exactly two values: the component at slot 1, supplied by the colon syntax, and
		// the flag at slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeSceneCameraControl2");
		// The flag is read from slot 2 by GetBoolean and passed straight through.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setCanRotate(arg0);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setCanMove(System.IntPtr L)
	{
		// Same two-value layout as setCanRotate: the component, then the boolean.
		LuaScriptMgr.CheckArgsCount(L, 2);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeSceneCameraControl2");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setCanMove(arg0);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setBlurEnabled(System.IntPtr L)
	{
		// Takes the same two values as setCanRotate, but unlike the other method callbacks it also
		// hands back a result.
		LuaScriptMgr.CheckArgsCount(L, 2);
		HomeSceneCameraControl2 obj = (HomeSceneCameraControl2)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeSceneCameraControl2");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		// The bool returned by setBlurEnabled is pushed as the single Lua result, so the callback
		// returns 1.
		bool o = obj.setBlurEnabled(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	/// <summary>
	/// Backs the __eq metamethod registered in Register. It takes the two operands of a Lua ==
	/// comparison and pushes one boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Uses as rather than a cast, so an operand that is not a UnityEngine.Object becomes null
		// instead of throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object's overloaded == is used, which treats a destroyed object as null. Two
		// destroyed components, or a destroyed component and a non-Unity value, give true; two
		// distinct live components give false.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		// Returns 1 for the single boolean left on the Lua stack.
		return 1;
	}
}
