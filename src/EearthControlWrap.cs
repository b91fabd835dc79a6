/*
 * Exposes the EearthControl component to Lua by registering a class table whose methods and field
 * accessors are static callbacks that read arguments from the Lua stack. Register must run before
 * any Lua script touches EearthControl. Field getters and setters first resolve the target object
 * through getSelf, then convert between Lua values and the component's Unity, boolean, vector and
 * delegate members. Methods validate an exact argument count, convert numbers and booleans, and
 * forward the call to the component.
 */
using System;
using UnityEngine;
using LuaInterface;

public class EearthControlWrap {

    /// <summary>
    /// Cached type object that GetClassType pushes back to Lua on each call.
    /// </summary>
    private static Type classType = typeof(EearthControl);

    public static void Register(IntPtr L) {
        // "New" is bound to a callback that only reports an error, so Lua scripts cannot construct
        // EearthControl through this table.
        LuaMethod[] methods = new LuaMethod[] {
            new LuaMethod("moveto", moveto),
            new LuaMethod("doBlurEarth", doBlurEarth),
            new LuaMethod("New", _CreateEearthControl),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        // Each entry pairs a member name with its getter and setter callbacks.
        LuaField[] fields = new LuaField[] {
            new LuaField("_yun", get__yun, set__yun),
            new LuaField("_transform", get__transform, set__transform),
            new LuaField("_camera", get__camera, set__camera),
            new LuaField("isDragNear", get_isDragNear, set_isDragNear),
            new LuaField("rotationOverCallback", get_rotationOverCallback, set_rotationOverCallback),
            new LuaField("effectPosition", get_effectPosition, set_effectPosition),
        };

        // MonoBehaviour is passed as the base type of the registered class.
        LuaScriptMgr.RegisterLib(L, "EearthControl", typeof(EearthControl), methods, fields, typeof(MonoBehaviour));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateEearthControl(IntPtr L) {
        // Any Lua call to New ends here with an error and pushes no result.
        LuaDLL.luaL_error(L, "EearthControl class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// 取出第一个参数上的对象, 为空时报告错误
    /// </summary>
    private static EearthControl getSelf(IntPtr L, string member) {
        // Stack index 1 holds the object being indexed in both the getter and setter callbacks.
        EearthControl obj = (EearthControl)LuaScriptMgr.GetLuaObject(L, 1);

        if (obj == null) {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            // A table at index 1 means a field was looked up on a Lua table rather than a wrapped
            // component, so the message names the member instead of reporting a nil index.
            if (type == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name " + member);
            } else {
                LuaDLL.luaL_error(L, "attempt to index " + member + " on a nil value");
            }
        }

        return obj;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__yun(IntPtr L) {
        EearthControl obj = getSelf(L, "_yun");
        // The cast to UnityEngine.Object selects the Push overload for Unity objects.
        LuaScriptMgr.Push(L, (UnityEngine.Object)obj._yun);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__transform(IntPtr L) {
        EearthControl obj = getSelf(L, "_transform");
        LuaScriptMgr.Push(L, (UnityEngine.Object)obj._transform);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__camera(IntPtr L) {
        EearthControl obj = getSelf(L, "_camera");
        LuaScriptMgr.Push(L, (UnityEngine.Object)obj._camera);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isDragNear(IntPtr L) {
        EearthControl obj = getSelf(L, "isDragNear");
        LuaScriptMgr.Push(L, obj.isDragNear);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_rotationOverCallback(IntPtr L) {
        EearthControl obj = getSelf(L, "rotationOverCallback");
        LuaScriptMgr.Push(L, (Delegate)obj.rotationOverCallback);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_effectPosition(IntPtr L) {
        EearthControl obj = getSelf(L, "effectPosition");
        LuaScriptMgr.Push(L, obj.effectPosition);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__yun(IntPtr L) {
        EearthControl obj = getSelf(L, "_yun");
        // The assigned value sits at index 3 because a __newindex call passes the object, the key
        // and then the value.
        obj._yun = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__transform(IntPtr L) {
        EearthControl obj = getSelf(L, "_transform");
        obj._transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__camera(IntPtr L) {
        EearthControl obj = getSelf(L, "_camera");
        // _camera is read as a Transform, the same as _yun and _transform.
        obj._camera = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isDragNear(IntPtr L) {
        EearthControl obj = getSelf(L, "isDragNear");
        obj.isDragNear = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_rotationOverCallback(IntPtr L) {
        EearthControl obj = getSelf(L, "rotationOverCallback");
        // A Lua function is wrapped in a new delegate. Any other value is read as an existing
        // VoidDelegate object.
        LuaTypes type = LuaDLL.lua_type(L, 3);

        if (type != LuaTypes.LUA_TFUNCTION) {
            obj.rotationOverCallback = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
        } else {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            // Each time the delegate is invoked, BeginPCall records the stack top and the
            // GameObject is pushed as the single argument. PCall runs the function with that one
            // argument, and EndPCall restores the stack to the recorded top.
            obj.rotationOverCallback = delegate(GameObject go) {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, (UnityEngine.Object)go);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_effectPosition(IntPtr L) {
        EearthControl obj = getSelf(L, "effectPosition");
        obj.effectPosition = LuaScriptMgr.GetVector3(L, 3);
        return 0;
    }

    /// <summary>
    /// 根据经纬度旋转地球
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int moveto(IntPtr L) {
        // Exactly three values are required: the component, then longitude and latitude. Lua
        // numbers arrive as doubles and are narrowed to float.
        LuaScriptMgr.CheckArgsCount(L, 3);
        EearthControl obj = (EearthControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "EearthControl");
        float lot = (float)LuaScriptMgr.GetNumber(L, 2);
        float lat = (float)LuaScriptMgr.GetNumber(L, 3);
        obj.moveto(lot, lat);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int doBlurEarth(IntPtr L) {
        // Exactly two values are required: the component and the flag passed to doBlurEarth.
        LuaScriptMgr.CheckArgsCount(L, 2);
        EearthControl obj = (EearthControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "EearthControl");
        bool bl = LuaScriptMgr.GetBoolean(L, 2);
        obj.doBlurEarth(bl);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Lua_Eq(IntPtr L) {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The "as" cast turns any non-Unity value into null.
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // The comparison uses UnityEngine.Object's equality operator, so two null operands give
        // true.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
