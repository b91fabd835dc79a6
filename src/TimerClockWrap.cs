/*
 * Exposes the Unity component TimerClock to Lua scripts through the LuaInterface bridge. Register
 * builds a table of method callbacks and a table of field getter/setter pairs, then passes both to
 * LuaScriptMgr.RegisterLib with MonoBehaviour as the base type, so Lua can call the clock's
 * methods and read or assign its labels and maxSecond. Each instance callback takes its arguments
 * from the Lua stack by position, with position 1 being the clock itself, forwards them to the
 * TimerClock, and returns how many values it pushed back. Lua cannot create a clock, and equality
 * compares the underlying Unity objects.
 */
using System;
using LuaInterface;
using UnityEngine;

public class TimerClockWrap
{
    /// <summary>
    /// Cached once so GetClassType can push the same Type object on every call.
    /// </summary>
    private static Type classType = typeof(TimerClock);

    /// <summary>
    /// Must run on the given Lua state before any script refers to TimerClock; the strings below
    /// are the names Lua code sees.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // "New" and "__eq" are how Lua construction and the == operator reach the callbacks
        // further down.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("updateText", updateText),
            new LuaMethod("getCurTime", getCurTime),
            new LuaMethod("restart", restart),
            new LuaMethod("stop", stop),
            new LuaMethod("tweenState", tweenState),
            new LuaMethod("syncClock", syncClock),
            new LuaMethod("New", _CreateTimerClock),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        // Each entry pairs the callback Lua uses to read the member with the one it uses to assign
        // it.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("_labMin", get__labMin, set__labMin),
            new LuaField("_labSecnd", get__labSecnd, set__labSecnd),
            new LuaField("_labMs", get__labMs, set__labMs),
            new LuaField("_labDot1", get__labDot1, set__labDot1),
            new LuaField("_labDot2", get__labDot2, set__labDot2),
            new LuaField("maxSecond", get_maxSecond, set_maxSecond),
        };

        // Passing MonoBehaviour as the base type links this library to the one registered for
        // MonoBehaviour.
        LuaScriptMgr.RegisterLib(L, "TimerClock", typeof(TimerClock), methods, fields, typeof(MonoBehaviour));
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateTimerClock(IntPtr L)
    {
        // luaL_error raises a Lua error and does not return normally, so the return after it is
        // only there to satisfy the C# compiler.
        LuaDLL.luaL_error(L, "TimerClock class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // One value, the Type, was pushed, so 1 is returned.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__labMin(IntPtr L)
    {
        // For member reads, position 1 holds the object being indexed; GetLuaObject yields null
        // when it does not map to a live TimerClock.
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            // The error text depends on what Lua actually indexed: a table means the member lookup
            // fell through to this wrapper without a clock behind it, anything else is reported as
            // indexing nil.
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labMin");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labMin on a nil value");
            }
        }

        // Only reached with a non-null clock, because both error branches above raise instead of
        // returning.
        LuaScriptMgr.Push(L, clock._labMin);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__labSecnd(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labSecnd");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labSecnd on a nil value");
            }
        }

        // Pushes the label as a Unity object reference; Lua receives the component, not its text.
        LuaScriptMgr.Push(L, clock._labSecnd);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__labMs(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labMs");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labMs on a nil value");
            }
        }

        LuaScriptMgr.Push(L, clock._labMs);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__labDot1(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labDot1");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labDot1 on a nil value");
            }
        }

        // The two dot labels are handled exactly like the digit labels above.
        LuaScriptMgr.Push(L, clock._labDot1);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__labDot2(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labDot2");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labDot2 on a nil value");
            }
        }

        LuaScriptMgr.Push(L, clock._labDot2);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_maxSecond(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name maxSecond");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index maxSecond on a nil value");
            }
        }

        // maxSecond is an int on the C# side and arrives in Lua as a number.
        LuaScriptMgr.Push(L, clock.maxSecond);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__labMin(IntPtr L)
    {
        // Same null and type check as the getters, so a bad receiver fails the same way for reads
        // and writes.
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labMin");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labMin on a nil value");
            }
        }

        // An assignment in Lua arrives as object, key, value, so the new label sits at position 3
        // and position 2 (the field name) is skipped.
        clock._labMin = (UILabel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UILabel));
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__labSecnd(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labSecnd");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labSecnd on a nil value");
            }
        }

        // GetUnityObject is asked for UILabel, so the value must be a UILabel for the cast to
        // hold.
        clock._labSecnd = (UILabel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UILabel));
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__labMs(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labMs");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labMs on a nil value");
            }
        }

        clock._labMs = (UILabel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UILabel));
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__labDot1(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labDot1");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labDot1 on a nil value");
            }
        }

        clock._labDot1 = (UILabel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UILabel));
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__labDot2(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _labDot2");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _labDot2 on a nil value");
            }
        }

        // Assigning nil from Lua would clear the reference, assuming GetUnityObject passes nil
        // through as null.
        clock._labDot2 = (UILabel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UILabel));
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_maxSecond(IntPtr L)
    {
        TimerClock clock = (TimerClock)LuaScriptMgr.GetLuaObject(L, 1);

        if (clock == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name maxSecond");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index maxSecond on a nil value");
            }
        }

        // The cast truncates toward zero, so assigning 12.9 from Lua stores 12 and -3.7 stores -3.
        clock.maxSecond = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int updateText(IntPtr L)
    {
        // Two arguments means a colon call, clock:updateText(t), where the clock is position 1 and
        // the time is position 2.
        LuaScriptMgr.CheckArgsCount(L, 2);
        // GetUnityObjectSelf checks position 1 against the name "TimerClock" before the cast.
        TimerClock clock = (TimerClock)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TimerClock");
        // A fractional time is truncated like maxSecond, so 5.8 is passed as 5.
        int time = (int)LuaScriptMgr.GetNumber(L, 2);
        clock.updateText(time);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int getCurTime(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        TimerClock clock = (TimerClock)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TimerClock");
        // The int result goes back as one Lua number, hence return 1.
        int curTime = clock.getCurTime();
        LuaScriptMgr.Push(L, curTime);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int restart(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        TimerClock clock = (TimerClock)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TimerClock");
        // The end callback can come from Lua in two forms, and both are turned into a
        // TimerClock.onTimerEnd delegate.
        TimerClock.onTimerEnd onEnd = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        // Anything that is not a Lua function, such as nil or a delegate already wrapped from
        // .NET, is read as a .NET object of the delegate type.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            onEnd = (TimerClock.onTimerEnd)LuaScriptMgr.GetNetObject(L, 2, typeof(TimerClock.onTimerEnd));
        }
        else
        {
            // A Lua function is held as a LuaFunction reference, and the closure below keeps that
            // reference alive for as long as the clock keeps the delegate.
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            onEnd = () =>
            {
                // The Lua function is called with no arguments, matching the delegate's empty
                // parameter list.
                func.Call();
            };
        }

        clock.restart(onEnd);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int stop(IntPtr L)
    {
        // Only the receiver is expected, so a call written with extra arguments is rejected by the
        // count check.
        LuaScriptMgr.CheckArgsCount(L, 1);
        TimerClock clock = (TimerClock)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TimerClock");
        clock.stop();
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int tweenState(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        TimerClock clock = (TimerClock)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TimerClock");
        // The flag at position 2 is read as a Lua boolean and passed straight through to the
        // clock.
        bool state = LuaScriptMgr.GetBoolean(L, 2);
        clock.tweenState(state);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int syncClock(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        TimerClock clock = (TimerClock)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TimerClock");
        // The second clock is type-checked as TimerClock but, unlike position 1, is not read as
        // the receiver.
        TimerClock other = (TimerClock)LuaScriptMgr.GetUnityObject(L, 2, typeof(TimerClock));
        clock.syncClock(other);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The as casts turn any value that is not a Unity object into null, so two such values
        // compare equal.
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Both sides are typed UnityEngine.Object, so Unity's overloaded == is used, and a
        // destroyed clock compares equal to null.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
