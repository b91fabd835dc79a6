/*
 * Passes Lua error text to the Lua handler CommonService.onLuaError once start() has been called.
 * It latches after the first error and drops later errors until clear() runs. Awake registers the
 * component as the static instance, and destory() unregisters it and destroys its GameObject.
 */
using UnityEngine;

public class LuaErrorView : MonoBehaviour
{
    private string luaError;
    /// <summary>
    /// Set by notifyLuaError and reset only by clear(); while it is true, new errors are ignored.
    /// </summary>
    private bool isOnError;

    private bool isLuaStart;

    public LuaErrorView()
	{		
	}
	

    private static LuaErrorView _instance = null;

    void Awake()
    {
        _instance = this;

        isLuaStart = false;
    }

    public static LuaErrorView getInstance()
    {
        return _instance;
    }

    public void destory()
    {
        _instance = null;
        GameObject.Destroy(this.gameObject);
    }


    public void start()
    {
        isLuaStart = true;
    }

    public bool getLuaStart()
    {
        return isLuaStart;
    }

    public void clear()
    {
        isOnError = false;        
    }

    public void notifyLuaError(string errStr)
    {
        if (!isLuaStart)
        {
            return ;
        }

        if (isOnError)
        {
            return ;
        }

        luaError = errStr;

        Debug.LogWarning(errStr);

        isOnError = true;

        
        //call to lua, show error info
        LuaInterface.LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("CommonService.onLuaError");

        // The stored error string is pushed as the single argument between BeginPCall and PCall,
        // and the 1 passed to PCall matches that one pushed value.
        int top = func.BeginPCall();
		System.IntPtr L = func.GetLuaState();
		LuaScriptMgr.Push(L, luaError);
        func.PCall(top, 1);
        func.EndPCall(top);

    }
}
