/*
 * Turns Lua functions into typed .NET delegates, so that Lua code can be attached to engine, UI
 * and game callbacks. Register fills one shared static table that maps each supported delegate
 * type to a factory method. CreateDelegate looks up the requested type and lets that factory wrap
 * the LuaFunction in a closure of the matching signature. When the closure is invoked, it either
 * calls the function with no arguments or pushes each argument onto the Lua stack and calls it,
 * and some closures read a return value back. Register must run before any lookup can succeed, and
 * Clear empties the table so that Register can be run again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;


/// <summary>
/// Every factory here has the same shape: it takes a LuaFunction and returns a Delegate whose
/// runtime type is the key it is registered under in Register.
/// </summary>
public static class DelegateFactory
{
    /// <summary>
    /// Shared by all callers for the life of the program; filled only by Register and emptied only
    /// by Clear, and read by CreateDelegate.
    /// </summary>
    static Dictionary<Type, DelegateValue> dict = new Dictionary<Type, DelegateValue>();

    /// <summary>
    /// Signature of every factory stored in dict: given the Lua function to call, it builds a
    /// delegate of one fixed .NET type.
    /// </summary>
    delegate Delegate DelegateValue(LuaFunction func);

    /// <summary>
    /// Adds one factory per supported delegate type. Dictionary.Add throws ArgumentException on a
    /// key that is already present, so a second call without Clear in between fails on the first
    /// entry. The IntPtr argument is not read by the shown body.
    /// </summary>
    [NoToLuaAttribute]
    public static void Register(IntPtr L)
    {
        // Each key must be the exact delegate type that CreateDelegate will later be asked for,
        // because lookup is by Type equality and base or related types do not match.
        dict.Add(typeof(System.Action<UnityEngine.GameObject>), new DelegateValue(Action_GameObject));
        dict.Add(typeof(System.Action), new DelegateValue(Action));
        dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateValue(UnityEngine_Events_UnityAction));
        dict.Add(typeof(UIEventListener.VoidDelegate), new DelegateValue(UIEventListener_VoidDelegate));
        dict.Add(typeof(UIEventListener.PointVoidDelegate), new DelegateValue(UIEventListener_PointVoidDelegate));
        dict.Add(typeof(UIEventListener.PointDelegate), new DelegateValue(UIEventListener_PointDelegate));
        dict.Add(typeof(UIEventListener.BoolDelegate), new DelegateValue(UIEventListener_BoolDelegate));
        dict.Add(typeof(UIEventListener.FloatDelegate), new DelegateValue(UIEventListener_FloatDelegate));
        dict.Add(typeof(UIEventListener.VectorDelegate), new DelegateValue(UIEventListener_VectorDelegate));
        dict.Add(typeof(UIEventListener.ObjectDelegate), new DelegateValue(UIEventListener_ObjectDelegate));
        dict.Add(typeof(UIEventListener.KeyCodeDelegate), new DelegateValue(UIEventListener_KeyCodeDelegate));
        dict.Add(typeof(UIPanel.OnGeometryUpdated), new DelegateValue(UIPanel_OnGeometryUpdated));
        dict.Add(typeof(UIPanel.OnClippingMoved), new DelegateValue(UIPanel_OnClippingMoved));
        dict.Add(typeof(UIWidget.OnDimensionsChanged), new DelegateValue(UIWidget_OnDimensionsChanged));
        dict.Add(typeof(UIWidget.OnPostFillCallback), new DelegateValue(UIWidget_OnPostFillCallback));
        dict.Add(typeof(UIDrawCall.OnRenderCallback), new DelegateValue(UIDrawCall_OnRenderCallback));
        dict.Add(typeof(UIWidget.HitCheck), new DelegateValue(UIWidget_HitCheck));
        dict.Add(typeof(UIGrid.OnReposition), new DelegateValue(UIGrid_OnReposition));
        // Comparison<Transform> is the type List.Sort and Array.Sort take, so this entry lets a
        // Lua function order Transforms.
        dict.Add(typeof(System.Comparison<UnityEngine.Transform>), new DelegateValue(Comparison_Transform));
        dict.Add(typeof(EventDelegate.Callback), new DelegateValue(EventDelegate_Callback));
        dict.Add(typeof(UnityEngine.Camera.CameraCallback), new DelegateValue(Camera_CameraCallback));
        dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), new DelegateValue(AudioClip_PCMReaderCallback));
        dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), new DelegateValue(AudioClip_PCMSetPositionCallback));
        dict.Add(typeof(UnityEngine.Application.LogCallback), new DelegateValue(Application_LogCallback));
        dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), new DelegateValue(Application_AdvertisingIdentifierCallback));
        dict.Add(typeof(UICamera.GetKeyStateFunc), new DelegateValue(UICamera_GetKeyStateFunc));
        dict.Add(typeof(UICamera.GetAxisFunc), new DelegateValue(UICamera_GetAxisFunc));
        dict.Add(typeof(UICamera.GetAnyKeyFunc), new DelegateValue(UICamera_GetAnyKeyFunc));
        dict.Add(typeof(UICamera.OnScreenResize), new DelegateValue(UICamera_OnScreenResize));
        dict.Add(typeof(UICamera.OnCustomInput), new DelegateValue(UICamera_OnCustomInput));
        dict.Add(typeof(UICamera.OnSchemeChange), new DelegateValue(UICamera_OnSchemeChange));
        dict.Add(typeof(UICamera.VoidDelegate), new DelegateValue(UICamera_VoidDelegate));
        dict.Add(typeof(UICamera.BoolDelegate), new DelegateValue(UICamera_BoolDelegate));
        dict.Add(typeof(UICamera.FloatDelegate), new DelegateValue(UICamera_FloatDelegate));
        dict.Add(typeof(UICamera.VectorDelegate), new DelegateValue(UICamera_VectorDelegate));
        dict.Add(typeof(UICamera.ObjectDelegate), new DelegateValue(UICamera_ObjectDelegate));
        dict.Add(typeof(UICamera.KeyCodeDelegate), new DelegateValue(UICamera_KeyCodeDelegate));
        dict.Add(typeof(UICamera.MoveDelegate), new DelegateValue(UICamera_MoveDelegate));
        dict.Add(typeof(UICamera.GetTouchCountCallback), new DelegateValue(UICamera_GetTouchCountCallback));
        dict.Add(typeof(UICamera.GetTouchCallback), new DelegateValue(UICamera_GetTouchCallback));
        dict.Add(typeof(Localization.LoadFunction), new DelegateValue(Localization_LoadFunction));
        dict.Add(typeof(Localization.OnLocalizeNotification), new DelegateValue(Localization_OnLocalizeNotification));
        dict.Add(typeof(UIToggle.Validate), new DelegateValue(UIToggle_Validate));
        dict.Add(typeof(UIProgressBar.OnDragFinished), new DelegateValue(UIProgressBar_OnDragFinished));
        dict.Add(typeof(UIInput.OnValidate), new DelegateValue(UIInput_OnValidate));
        dict.Add(typeof(UIScrollView.OnDragNotification), new DelegateValue(UIScrollView_OnDragNotification));
        dict.Add(typeof(SpringPanel.OnFinished), new DelegateValue(SpringPanel_OnFinished));
        dict.Add(typeof(UICenterOnChild.OnCenterCallback), new DelegateValue(UICenterOnChild_OnCenterCallback));
        dict.Add(typeof(UIPopupList.LegacyEvent), new DelegateValue(UIPopupList_LegacyEvent));
        dict.Add(typeof(UITable.OnReposition), new DelegateValue(UITable_OnReposition));
        // Entries from here on cover game-specific delegate types and are registered exactly like
        // the UI and engine ones above.
        dict.Add(typeof(Race.SceneLoadDelegate), new DelegateValue(Race_SceneLoadDelegate));
        dict.Add(typeof(Race.JWBroadcasrManager.LuaTableDelegate), new DelegateValue(Race_JWBroadcasrManager_LuaTableDelegate));
        dict.Add(typeof(Race.JWAsyncLoadTexture.TextureDelegate), new DelegateValue(Race_JWAsyncLoadTexture_TextureDelegate));
        dict.Add(typeof(Race.JWAsyncLoadPrefab.PrefabDelegate), new DelegateValue(Race_JWAsyncLoadPrefab_PrefabDelegate));
        dict.Add(typeof(Unicorn.AsyncLoad.CallBack), new DelegateValue(Unicorn_AsyncLoad_CallBack));
        dict.Add(typeof(TimerClock.onTimerEnd), new DelegateValue(TimerClock_onTimerEnd));
        dict.Add(typeof(SdkBase.callback), new DelegateValue(SdkBase_callback));
        dict.Add(typeof(SdkBase.callback_2), new DelegateValue(SdkBase_callback_2));
        dict.Add(typeof(BaseMoveLogic.CallBack), new DelegateValue(BaseMoveLogic_CallBack));
        dict.Add(typeof(TeamPvp.onPlayerStateChange), new DelegateValue(TeamPvp_onPlayerStateChange));
        dict.Add(typeof(TeamPvp.onPlayerFightInfoChange), new DelegateValue(TeamPvp_onPlayerFightInfoChange));
        dict.Add(typeof(TeamPvp.onFightStateChange), new DelegateValue(TeamPvp_onFightStateChange));
        dict.Add(typeof(Race.CustomScreenshotManager.callbackType), new DelegateValue(Race_CustomScreenshotManager_callbackType));
        dict.Add(typeof(MyFacebook.resultCallback), new DelegateValue(MyFacebook_resultCallback));
        dict.Add(typeof(NoticeAppStateChange.callback), new DelegateValue(NoticeAppStateChange_callback));
    }

    /// <summary>
    /// Entry point used to bind Lua callbacks: returns a new delegate of type t that forwards to
    /// func, or null if t was never registered.
    /// </summary>
    [NoToLuaAttribute]
    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        // Filled by TryGetValue only when the type is found; the null start is never invoked.
        DelegateValue target = null;

        // An unregistered type is reported through the log and answered with null rather than an
        // exception, so callers have to check for null themselves.
        if (!dict.TryGetValue(t, out target))
        {
            Debugger.LogError("Delegate {0} not register", t.FullName);
            return null;
        }

        // Each call builds a fresh closure, even for the same func. Two such delegates have
        // different targets and are not equal, so removing a handler with -= needs the very
        // instance that was added, not a newly created one.
        return target(func);
    }

    /// <summary>
    /// Wraps func as Action&lt;GameObject&gt;; invoking it passes the GameObject to Lua as the
    /// single argument.
    /// </summary>
    public static Delegate Action_GameObject(LuaFunction func)
    {
        // The lambda captures func, so the LuaFunction stays referenced for as long as the
        // returned delegate is.
        Action<UnityEngine.GameObject> fn = (param0) =>
        {
            // The int returned here is handed back to PCall and EndPCall, and every later step of
            // this one call must use the same value.
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            // Arguments are pushed after BeginPCall and before PCall; pushing them in any other
            // place would put them outside the call.
            LuaScriptMgr.Push(l, param0);
            // The count must equal the number of values pushed above: one here. A parameter added
            // to the delegate needs both a new Push and a higher count.
            func.PCall(top, 1);
            // Closes the call with the same marker. This closure reads no results, so nothing is
            // popped first.
            func.EndPCall(top);
        };
        
        // Returned as the base Delegate type; a caller that needs to invoke it directly casts it
        // back to Action<GameObject>.
        return fn;
    }

    /// <summary>
    /// For parameterless callbacks the factories skip the push sequence and call func.Call()
    /// directly; any values it returns are thrown away.
    /// </summary>
    public static Delegate Action(LuaFunction func)
    {
        Action fn = () =>
        {
            // The result of Call is ignored, because System.Action returns void.
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Same parameterless pattern as Action, but produces a UnityAction, which cannot be converted
    /// to an Action, so it needs its own entry.
    /// </summary>
    public static Delegate UnityEngine_Events_UnityAction(LuaFunction func)
    {
        UnityEngine.Events.UnityAction fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One-argument wrapper: Lua receives param0 as its first and only argument.
    /// </summary>
    public static Delegate UIEventListener_VoidDelegate(LuaFunction func)
    {
        UIEventListener.VoidDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Although it is grouped with the pointer delegates, this type takes no arguments, so it uses
    /// the plain Call path.
    /// </summary>
    public static Delegate UIEventListener_PointVoidDelegate(LuaFunction func)
    {
        UIEventListener.PointVoidDelegate fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One argument is forwarded unchanged through the typed Push overload.
    /// </summary>
    public static Delegate UIEventListener_PointDelegate(LuaFunction func)
    {
        UIEventListener.PointDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument pattern: param0 is pushed first, so in Lua it arrives as the first parameter
    /// and param1 as the second.
    /// </summary>
    public static Delegate UIEventListener_BoolDelegate(LuaFunction func)
    {
        UIEventListener.BoolDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            // Two pushes, so two arguments; for example, a call with (button, true) reaches Lua as
            // f(button, true).
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Same two-argument pattern; the numeric second argument is pushed by whichever Push overload
    /// matches its static type.
    /// </summary>
    public static Delegate UIEventListener_FloatDelegate(LuaFunction func)
    {
        UIEventListener.FloatDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder; the second value goes through the Push overload for its declared
    /// type.
    /// </summary>
    public static Delegate UIEventListener_VectorDelegate(LuaFunction func)
    {
        UIEventListener.VectorDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder; param1 is pushed as the object passed in.
    /// </summary>
    public static Delegate UIEventListener_ObjectDelegate(LuaFunction func)
    {
        UIEventListener.ObjectDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder; the key code is pushed through the Push overload that matches its
    /// type.
    /// </summary>
    public static Delegate UIEventListener_KeyCodeDelegate(LuaFunction func)
    {
        UIEventListener.KeyCodeDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless UI notification, so it uses Call and ignores its results.
    /// </summary>
    public static Delegate UIPanel_OnGeometryUpdated(LuaFunction func)
    {
        UIPanel.OnGeometryUpdated fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Single-argument notification: the delegate's one argument is pushed and passed on.
    /// </summary>
    public static Delegate UIPanel_OnClippingMoved(LuaFunction func)
    {
        UIPanel.OnClippingMoved fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless; it goes straight through Call.
    /// </summary>
    public static Delegate UIWidget_OnDimensionsChanged(LuaFunction func)
    {
        UIWidget.OnDimensionsChanged fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// The widest wrapper here: five arguments, all passed to Lua in declaration order.
    /// </summary>
    public static Delegate UIWidget_OnPostFillCallback(LuaFunction func)
    {
        UIWidget.OnPostFillCallback fn = (param0,param1,param2,param3,param4) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            // The last three arguments go through PushObject rather than a typed Push overload, so
            // the Lua side receives them as whatever PushObject produces for those objects.
            LuaScriptMgr.PushObject(l, param2);
            LuaScriptMgr.PushObject(l, param3);
            LuaScriptMgr.PushObject(l, param4);
            // Five values were pushed, so the count is 5; leaving it out of step with the pushes
            // would shift or drop arguments.
            func.PCall(top, 5);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder; it runs whenever the draw call invokes its render callback.
    /// </summary>
    public static Delegate UIDrawCall_OnRenderCallback(LuaFunction func)
    {
        UIDrawCall.OnRenderCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// First of the wrappers that return a value: Lua's answer decides the bool result of the hit
    /// check.
    /// </summary>
    public static Delegate UIWidget_HitCheck(LuaFunction func)
    {
        UIWidget.HitCheck fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            // The results are collected before EndPCall runs; every value-returning wrapper keeps
            // this order.
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // This is an unboxing cast, so objs[0] must be a boxed bool: a Lua function that
            // returns nothing makes the index throw, and a value of another type throws
            // InvalidCastException.
            return (bool)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless reposition notification, forwarded through Call.
    /// </summary>
    public static Delegate UIGrid_OnReposition(LuaFunction func)
    {
        UIGrid.OnReposition fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Lets Lua decide sort order: for (a, b) a negative return puts a before b, zero treats them
    /// as equal, and a positive return puts a after b.
    /// </summary>
    public static Delegate Comparison_Transform(LuaFunction func)
    {
        Comparison<UnityEngine.Transform> fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // Unboxing to int demands a boxed int. A number that reaches here boxed as another
            // numeric type, such as double, throws InvalidCastException instead of being
            // converted.
            return (int)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless callback, forwarded through Call.
    /// </summary>
    public static Delegate EventDelegate_Callback(LuaFunction func)
    {
        EventDelegate.Callback fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Passes the single camera argument to Lua.
    /// </summary>
    public static Delegate Camera_CameraCallback(LuaFunction func)
    {
        UnityEngine.Camera.CameraCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// The argument is a buffer of samples, so it is pushed with PushArray instead of Push.
    /// </summary>
    public static Delegate AudioClip_PCMReaderCallback(LuaFunction func)
    {
        UnityEngine.AudioClip.PCMReaderCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            // Only this wrapper uses PushArray; changing the delegate's parameter type would mean
            // choosing the push method again.
            LuaScriptMgr.PushArray(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Single-argument forwarder for the playback position.
    /// </summary>
    public static Delegate AudioClip_PCMSetPositionCallback(LuaFunction func)
    {
        UnityEngine.AudioClip.PCMSetPositionCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Three-argument forwarder; the three log values reach Lua in declaration order.
    /// </summary>
    public static Delegate Application_LogCallback(LuaFunction func)
    {
        UnityEngine.Application.LogCallback fn = (param0,param1,param2) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            LuaScriptMgr.Push(l, param2);
            // Three pushes match the count of 3.
            func.PCall(top, 3);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Three-argument forwarder with the same layout as the log callback above.
    /// </summary>
    public static Delegate Application_AdvertisingIdentifierCallback(LuaFunction func)
    {
        UnityEngine.Application.AdvertisingIdentifierCallback fn = (param0,param1,param2) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            LuaScriptMgr.Push(l, param2);
            func.PCall(top, 3);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Returns Lua's answer as a bool; one argument is pushed before the call.
    /// </summary>
    public static Delegate UICamera_GetKeyStateFunc(LuaFunction func)
    {
        UICamera.GetKeyStateFunc fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // Same unboxing rule as the other bool returns: the first result must be a boxed bool.
            return (bool)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Returns a float that Lua computes from the single argument it receives.
    /// </summary>
    public static Delegate UICamera_GetAxisFunc(LuaFunction func)
    {
        UICamera.GetAxisFunc fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // The unboxing cast needs an exact boxed float; a boxed double or int from the Lua
            // side would throw here.
            return (float)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless but value-returning, so it reads the result of Call instead of using the
    /// BeginPCall sequence.
    /// </summary>
    public static Delegate UICamera_GetAnyKeyFunc(LuaFunction func)
    {
        UICamera.GetAnyKeyFunc fn = () =>
        {
            // Call returns the results as an array, and only the first element is used.
            object[] objs = func.Call();
            // An empty result array throws IndexOutOfRangeException here, and a non-bool first
            // value throws InvalidCastException.
            return (bool)objs[0];
        };

        return fn;
    }

    /// <summary>
    /// Parameterless resize notification, forwarded through Call.
    /// </summary>
    public static Delegate UICamera_OnScreenResize(LuaFunction func)
    {
        UICamera.OnScreenResize fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Parameterless and forwarded through Call; its results are ignored.
    /// </summary>
    public static Delegate UICamera_OnCustomInput(LuaFunction func)
    {
        UICamera.OnCustomInput fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Parameterless; forwarded through Call.
    /// </summary>
    public static Delegate UICamera_OnSchemeChange(LuaFunction func)
    {
        UICamera.OnSchemeChange fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One-argument forwarder, the UICamera counterpart of UIEventListener_VoidDelegate.
    /// </summary>
    public static Delegate UICamera_VoidDelegate(LuaFunction func)
    {
        UICamera.VoidDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder; the object comes first and the flag second.
    /// </summary>
    public static Delegate UICamera_BoolDelegate(LuaFunction func)
    {
        UICamera.BoolDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder, pushed in the same order the delegate declares.
    /// </summary>
    public static Delegate UICamera_FloatDelegate(LuaFunction func)
    {
        UICamera.FloatDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder, pushed in declaration order.
    /// </summary>
    public static Delegate UICamera_VectorDelegate(LuaFunction func)
    {
        UICamera.VectorDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder; both values go through the typed Push overloads.
    /// </summary>
    public static Delegate UICamera_ObjectDelegate(LuaFunction func)
    {
        UICamera.ObjectDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder for key events.
    /// </summary>
    public static Delegate UICamera_KeyCodeDelegate(LuaFunction func)
    {
        UICamera.KeyCodeDelegate fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder.
    /// </summary>
    public static Delegate UICamera_MoveDelegate(LuaFunction func)
    {
        UICamera.MoveDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless and value-returning, read through Call like UICamera_GetAnyKeyFunc.
    /// </summary>
    public static Delegate UICamera_GetTouchCountCallback(LuaFunction func)
    {
        UICamera.GetTouchCountCallback fn = () =>
        {
            object[] objs = func.Call();
            // The first result must unbox as int; for example, a returned 2 only works if it
            // arrives boxed as int.
            return (int)objs[0];
        };

        return fn;
    }

    /// <summary>
    /// Returns the object Lua produces for the one argument it receives.
    /// </summary>
    public static Delegate UICamera_GetTouchCallback(LuaFunction func)
    {
        UICamera.GetTouchCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // The cast needs objs[0] to be a UICamera.Touch; any other object throws
            // InvalidCastException.
            return (UICamera.Touch)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Lets Lua supply raw bytes for the single argument it receives.
    /// </summary>
    public static Delegate Localization_LoadFunction(LuaFunction func)
    {
        Localization.LoadFunction fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // This is a reference cast, so a null first result passes through as a null array,
            // while a non-array value throws InvalidCastException.
            return (byte[])objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless; forwarded through Call.
    /// </summary>
    public static Delegate Localization_OnLocalizeNotification(LuaFunction func)
    {
        Localization.OnLocalizeNotification fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Lua decides the bool result from the single argument it receives.
    /// </summary>
    public static Delegate UIToggle_Validate(LuaFunction func)
    {
        UIToggle.Validate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // The first result must be a boxed bool; the delegate's caller receives that value
            // unchanged.
            return (bool)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless drag-finished notification, forwarded through Call.
    /// </summary>
    public static Delegate UIProgressBar_OnDragFinished(LuaFunction func)
    {
        UIProgressBar.OnDragFinished fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Three arguments are pushed and Lua returns the char result.
    /// </summary>
    public static Delegate UIInput_OnValidate(LuaFunction func)
    {
        UIInput.OnValidate fn = (param0,param1,param2) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            LuaScriptMgr.Push(l, param2);
            func.PCall(top, 3);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // Unboxing to char needs a boxed char. A Lua string or number that does not arrive as
            // a char throws InvalidCastException.
            return (char)objs[0];
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless drag notification, forwarded through Call.
    /// </summary>
    public static Delegate UIScrollView_OnDragNotification(LuaFunction func)
    {
        UIScrollView.OnDragNotification fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Parameterless; forwarded through Call.
    /// </summary>
    public static Delegate SpringPanel_OnFinished(LuaFunction func)
    {
        SpringPanel.OnFinished fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One-argument forwarder for the centering callback.
    /// </summary>
    public static Delegate UICenterOnChild_OnCenterCallback(LuaFunction func)
    {
        UICenterOnChild.OnCenterCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder.
    /// </summary>
    public static Delegate UIPopupList_LegacyEvent(LuaFunction func)
    {
        UIPopupList.LegacyEvent fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless reposition notification, the UITable counterpart of UIGrid_OnReposition.
    /// </summary>
    public static Delegate UITable_OnReposition(LuaFunction func)
    {
        UITable.OnReposition fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One-argument forwarder; the argument goes through the typed Push overload.
    /// </summary>
    public static Delegate Race_SceneLoadDelegate(LuaFunction func)
    {
        Race.SceneLoadDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder; the argument is pushed as-is.
    /// </summary>
    public static Delegate Race_JWBroadcasrManager_LuaTableDelegate(LuaFunction func)
    {
        Race.JWBroadcasrManager.LuaTableDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder; the argument is pushed as-is.
    /// </summary>
    public static Delegate Race_JWAsyncLoadTexture_TextureDelegate(LuaFunction func)
    {
        Race.JWAsyncLoadTexture.TextureDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder; the argument is pushed as-is.
    /// </summary>
    public static Delegate Race_JWAsyncLoadPrefab_PrefabDelegate(LuaFunction func)
    {
        Race.JWAsyncLoadPrefab.PrefabDelegate fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder; the argument is pushed as-is.
    /// </summary>
    public static Delegate Unicorn_AsyncLoad_CallBack(LuaFunction func)
    {
        Unicorn.AsyncLoad.CallBack fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless; forwarded through Call.
    /// </summary>
    public static Delegate TimerClock_onTimerEnd(LuaFunction func)
    {
        TimerClock.onTimerEnd fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Two-argument forwarder; the arguments reach Lua in declaration order.
    /// </summary>
    public static Delegate SdkBase_callback(LuaFunction func)
    {
        SdkBase.callback fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless; forwarded through Call.
    /// </summary>
    public static Delegate SdkBase_callback_2(LuaFunction func)
    {
        SdkBase.callback_2 fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One-argument forwarder.
    /// </summary>
    public static Delegate BaseMoveLogic_CallBack(LuaFunction func)
    {
        BaseMoveLogic.CallBack fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Two-argument forwarder, pushed first to second.
    /// </summary>
    public static Delegate TeamPvp_onPlayerStateChange(LuaFunction func)
    {
        TeamPvp.onPlayerStateChange fn = (param0,param1) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Four-argument forwarder: param0 to param3 become Lua arguments 1 to 4.
    /// </summary>
    public static Delegate TeamPvp_onPlayerFightInfoChange(LuaFunction func)
    {
        TeamPvp.onPlayerFightInfoChange fn = (param0,param1,param2,param3) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            LuaScriptMgr.Push(l, param1);
            LuaScriptMgr.Push(l, param2);
            LuaScriptMgr.Push(l, param3);
            // Four values were pushed, so the count is 4.
            func.PCall(top, 4);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// One-argument forwarder.
    /// </summary>
    public static Delegate TeamPvp_onFightStateChange(LuaFunction func)
    {
        TeamPvp.onFightStateChange fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless; forwarded through Call.
    /// </summary>
    public static Delegate Race_CustomScreenshotManager_callbackType(LuaFunction func)
    {
        Race.CustomScreenshotManager.callbackType fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// One-argument forwarder; the argument is pushed through the Push overload for its type.
    /// </summary>
    public static Delegate MyFacebook_resultCallback(LuaFunction func)
    {
        MyFacebook.resultCallback fn = (param0) =>
        {
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        
        return fn;
    }

    /// <summary>
    /// Parameterless and the last registered type; forwarded through Call.
    /// </summary>
    public static Delegate NoticeAppStateChange_callback(LuaFunction func)
    {
        NoticeAppStateChange.callback fn = () =>
        {
            func.Call();
        };

        return fn;
    }

    /// <summary>
    /// Empties the registry. Until Register runs again, every CreateDelegate call logs an error and
    /// returns null, and running Register afterwards no longer hits duplicate keys. Delegates
    /// created earlier keep working, because they hold func directly and not the table.
    /// </summary>
    public static void Clear()
    {
        dict.Clear();
    }
}
