/*
 * Each frame, once the launcher flag is set and Lua has started, shows the values of chosen fields
 * of a named Lua table on a UILabel, one "key=value" line per field. A static helper reads one
 * true/false field from a Lua table.
 */
using LuaInterface;
using System;
using UnityEngine;

public class ShowLuaVar : MonoBehaviour
{
    public string LuaObject;
    public string LuaValues;
    public UILabel m_FPS;

    void Start()
    {
        // UnityEngine.Object converts to false when unassigned or destroyed, so without a label
        // the component disables itself and Update never runs.
        if (false == m_FPS )
        {
            enabled = false;
            return;
        }
        
    }

    void Update()
    {
        if (Race.Launcher.isLauncher && LuaErrorView.getInstance().getLuaStart())
        {
            string values = string.Empty;
            // LuaValues "hp;gold" produces the lines "hp=<value>" and "gold=<value>", in that
            // order.
            string[] all = LuaValues.Split(';');
            try
            {
                LuaInterface.LuaTable myObject = LuaScriptMgr.Instance.GetLuaTable(LuaObject);
                if (null != myObject)
                {
                    for (int i = 0; i < all.Length; i++)
                    {
                        string content = myObject[all[i]].ToString();
                        values += all[i];
                        values += "=";
                        values += content;
                        values += "\n";
                    }
                }
            }
            catch
            {
            }
            // An exception stops the lookups silently, and the lines built before it are still
            // shown.
            m_FPS.text = values;
        }
    }

    public static bool getLuaValue(string data, string key)
    {
        LuaTable t = LuaScriptMgr.Instance.GetLuaTable(data);
        string result = t.rawget(key).ToString();
        // Returns true only when the raw field's text is exactly "True", the string bool.ToString
        // gives for true; a missing table or field throws.
        return result.Equals("True");
    }
}
