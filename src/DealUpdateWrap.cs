/*
 * Exposes the DealUpdate component to Lua scripts through the LuaInterface binding layer. Register
 * installs a library table named DealUpdate whose methods and field accessors are all static
 * callbacks here. Each callback reads its arguments from the Lua stack L, converts them to C#
 * values, calls the matching DealUpdate member, and pushes results back. Lua code gets a numeric
 * key from addSchedule and later passes it to stopSchedule.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

public class DealUpdateWrap
{
    /// <summary>
    /// Cached Type object returned to Lua by GetClassType.
    /// </summary>
    private static Type classType = typeof(DealUpdate);

    public static void Register(IntPtr L)
    {
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("addSchedule", addSchedule),
            new LuaMethod("stopSchedule", stopSchedule),
            new LuaMethod("New", _CreateDealUpdate),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };
        LuaField[] fields = new LuaField[]
        {
            new LuaField("onUpDate", get_onUpDate, set_onUpDate),
            new LuaField("dic", get_dic, set_dic),
        };
        // MonoBehaviour is given as the base type for the registered DealUpdate type.
        LuaScriptMgr.RegisterLib(L, "DealUpdate", typeof(DealUpdate), methods, fields, typeof(MonoBehaviour));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateDealUpdate(IntPtr L)
    {
        // Lua cannot create instances through New; calling it raises a Lua error and pushes
        // nothing.
        LuaDLL.luaL_error(L, "DealUpdate class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_onUpDate(IntPtr L)
    {
        // Slot 1 holds the indexed object; if it is nil or not a DealUpdate instance, obj is null
        // and the branch below reports an error.
        object target = LuaScriptMgr.GetLuaObject(L, 1);
        DealUpdate obj = (DealUpdate)target;
        if (obj == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            // A table in slot 1 means the name was looked up on a plain Lua table, so the error
            // reports an unknown member rather than a nil index.
            if (luaType == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name onUpDate");
            else
                LuaDLL.luaL_error(L, "attempt to index onUpDate on a nil value");
        }
        // Reached only with a non-null obj, because luaL_error raises a Lua error instead of
        // returning.
        LuaScriptMgr.PushObject(L, obj.onUpDate);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_dic(IntPtr L)
    {
        object target = LuaScriptMgr.GetLuaObject(L, 1);
        DealUpdate obj = (DealUpdate)target;
        if (obj == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name dic");
            else
                LuaDLL.luaL_error(L, "attempt to index dic on a nil value");
        }
        LuaScriptMgr.PushObject(L, obj.dic);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_onUpDate(IntPtr L)
    {
        object target = LuaScriptMgr.GetLuaObject(L, 1);
        DealUpdate obj = (DealUpdate)target;
        if (obj == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name onUpDate");
            else
                LuaDLL.luaL_error(L, "attempt to index onUpDate on a nil value");
        }
        // Setters read the new value from slot 3, since slot 2 holds the field name.
        obj.onUpDate = (List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<EventDelegate>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_dic(IntPtr L)
    {
        object target = LuaScriptMgr.GetLuaObject(L, 1);
        DealUpdate obj = (DealUpdate)target;
        if (obj == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name dic");
            else
                LuaDLL.luaL_error(L, "attempt to index dic on a nil value");
        }
        obj.dic = (Dictionary<int, DealUpdate.UpdateData>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<int, DealUpdate.UpdateData>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int addSchedule(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        // Slot 1 must be the DealUpdate instance the method is called on.
        DealUpdate obj = (DealUpdate)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DealUpdate");
        float time = (float)LuaScriptMgr.GetNumber(L, 2);
        EventDelegate.Callback method = null;
        // The callback may be either a C# EventDelegate.Callback or a Lua function; a Lua function
        // is wrapped in a closure that calls it with no arguments.
        LuaTypes luaType = LuaDLL.lua_type(L, 3);
        if (luaType != LuaTypes.LUA_TFUNCTION)
        {
            method = (EventDelegate.Callback)LuaScriptMgr.GetNetObject(L, 3, typeof(EventDelegate.Callback));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
            method = () =>
            {
                func.Call();
            };
        }
        // The key returned by DealUpdate.addSchedule goes back to Lua so the schedule can later be
        // passed to stopSchedule.
        int key = obj.addSchedule(time, method);
        LuaScriptMgr.Push(L, key);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int stopSchedule(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        DealUpdate obj = (DealUpdate)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DealUpdate");
        // The Lua number is truncated to an int, so 3.9 becomes key 3.
        int key = (int)LuaScriptMgr.GetNumber(L, 2);
        obj.stopSchedule(key);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Lua_Eq(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Object left = LuaScriptMgr.GetLuaObject(L, 1) as Object;
        Object right = LuaScriptMgr.GetLuaObject(L, 2) as Object;
        // This uses UnityEngine.Object equality, so a destroyed object compares equal to null.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
