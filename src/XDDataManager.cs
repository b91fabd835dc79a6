/*
 * Keeps Lua tables in a two-level dictionary keyed by XD name and key. On request it copies a
 * stored table's string-keyed entries into a table the caller supplies. The storage is created in
 * Awake, so saves and reads must come after it.
 */
using UnityEngine;
using System.Collections.Generic;

using LuaInterface;

public class XDDataManager : Race.Singleton<XDDataManager>
{
    private	Dictionary<string, Dictionary<string, LuaTable>> allXDData;
    

    public XDDataManager ()
    {
    }
    
    void Awake()
    {
        allXDData = new Dictionary<string, Dictionary<string, LuaTable>>();
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public static XDDataManager GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Creates the inner dictionary on first use of xdName; saving an existing key replaces the
    /// stored LuaTable reference.
    /// </summary>
    public void saveXDData(string xdName, string key, LuaTable data)
    {
        if (!allXDData.ContainsKey(xdName))
        {
            allXDData[xdName] = new Dictionary<string, LuaTable>();
        }

        allXDData[xdName][key] = data;
    }

    /// <summary>
    /// Returns nothing and fills data in place, so the caller must supply a table; data is left
    /// untouched when the name or key is missing, and its entries not present in the stored table
    /// are kept.
    /// </summary>
    public void getXDData(string xdName, string key, LuaTable data)
    {
        if (!allXDData.ContainsKey(xdName))
        {
            return ;
        }

        if (!allXDData[xdName].ContainsKey(key))
        {
            return ;
        }

        LuaTable table = allXDData[xdName][key];

        foreach (string k in table.Keys)
        {
            data.Set(k, table[k]);
        }
    }
}
