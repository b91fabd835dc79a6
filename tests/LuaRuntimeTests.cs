/*
 * Lua code is run through LuaScriptMgr and the C# types exposed to it, with each result checked on
 * the C# side. The checks cover the game-data cache, sprite, pool and delay helpers, the errors
 * raised for bad arguments, and the routing of runtime errors to a Lua handler from files under
 * PERSISTENT_DATA_PATH. Each test makes its own manager and destroys it, along with any singletons
 * it touched, in finally.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Lua run through LuaScriptMgr, the wraps LuaBinder registers and the native Lua 5.4.
public class LuaRuntimeTests
{
    private static LuaScriptMgr StartLua()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        return lua;
    }

    [Fact]
    public void LuaCachesGameDataTablesInXDDataManager()
    {
        LuaScriptMgr lua = StartLua();
        try
        {
            // The saved table is dropped and collected before the read, so the cache must hold its
            // data apart from the caller's table. getXDData fills the caller's table, keeping its
            // own kept field. A missing key leaves the table empty. Saving { hp = 5 } replaces the
            // entry, so name is gone.
            object[] r = lua.DoString(@"
                local m = XDDataManager.GetInstance()
                local unit = { name = '坦克', hp = 100, speed = 1.5, skills = { 3, 4 } }
                m:saveXDData('unit', '1', unit)
                unit = nil
                collectgarbage()
                local copy = { kept = true }
                m:getXDData('unit', '1', copy)
                local none = {}
                m:getXDData('unit', '2', none)
                m:saveXDData('unit', '1', { hp = 5 })
                local again = {}
                m:getXDData('unit', '1', again)
                return copy.name, math.type(copy.hp) .. copy.hp, copy.speed, copy.skills[2], copy.kept,
                    next(none) == nil, again.hp, again.name == nil, m == XDDataManager.GetInstance()");
            // math.type shows hp comes back as an integer, concatenated as "integer100". The other
            // numbers cross to C# as double.
            Assert.Equal(new object[] { "坦克", "integer100", 1.5, 4.0, true, true, 5.0, true, true }, r);
        }
        finally
        {
            Object.DestroyImmediate(XDDataManager.GetInstance().gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaUsesXToolShaderSpriteAndPoolThroughTheirWraps()
    {
        LuaScriptMgr lua = StartLua();
        GameObject go = new GameObject("luaSprite");
        UIAtlas atlas = go.AddComponent<UIAtlas>();
        atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        UIShaderSprite sprite = go.AddComponent<UIShaderSprite>();
        sprite.atlas = atlas;
        // Inactive, so that the pool never starts looking for its PoolManager pool.
        GameObject poolGo = new GameObject("luaPool");
        poolGo.SetActive(false);
        Battle.UIPool pool = poolGo.AddComponent<Battle.UIPool>();
        // Lua will find these two, and then they are destroyed before useWraps runs (650–651), to
        // see how Lua compares dead objects.
        UIShaderSprite gone1 = new GameObject("gone1").AddComponent<UIShaderSprite>();
        UIShaderSprite gone2 = new GameObject("gone2").AddComponent<UIShaderSprite>();
        try
        {
            // The sprites as Lua finds them; the inactive pool only C# can hand over.
            lua.DoString(@"
                local function find(name) return UnityEngine.GameObject.Find(name):GetComponent('UIShaderSprite') end
                sprite, gone1, gone2 = find('luaSprite'), find('gone1'), find('gone2')
                function useWraps(pool)
                    sprite:setShader('Custom/Outline')
                    sprite:ShowShaderSprite()
                    outline = sprite.material
                    sprite:ShowNormal()
                    local readOnly = pcall(function() sprite.material = outline end)
                    pool.poolName = 'battleUI'
                    local static = pcall(function() return Battle.UIPool.poolName end)
                    Race.XTool.DelayCall(0.5, function() delayed = pool.poolName end)
                    return Race.XTool.GetNameInPath('UI/Atlas/icon'), sprite.material, readOnly, static,
                        pool.poolName, sprite == gone1, gone1 == gone2, UIShaderSprite.GetClassType()
                end");
            // The pool is inactive, so GameObject.Find cannot reach it, and it is pushed as the
            // call's argument instead.
            LuaFunction useWraps = lua.GetLuaFunction("useWraps");
            IntPtr L = useWraps.GetLuaState();
            int top = useWraps.BeginPCall();
            LuaScriptMgr.Push(L, pool);
            Object.DestroyImmediate(gone1.gameObject);
            Object.DestroyImmediate(gone2.gameObject);
            Assert.True(useWraps.PCall(top, 1));
            object[] r = useWraps.PopValues(top);
            useWraps.EndPCall(top);

            // GetNameInPath keeps the last path segment: 'UI/Atlas/icon' gives "icon".
            Assert.Equal("icon", r[0]);
            // After ShowNormal the sprite's material is the atlas's again.
            Assert.Same(atlas.spriteMaterial, r[1]);
            // Assigning material from Lua raises an error, and so does reading the instance field
            // poolName off the class. The instance write sticks. The two destroyed sprites compare
            // equal to each other but not to the live one.
            Assert.Equal(new object[] { false, false, "battleUI", false, true, typeof(UIShaderSprite) }, r[2..]);
            Assert.Equal("battleUI", pool.poolName);
            // The material captured while the outline was shown used the Custom/Outline shader.
            Assert.Equal("Custom/Outline", ((Material)lua.GetLuaTable("_G")["outline"]).shader.name);
            Time.RunFrame(0.3f);
            Assert.Null(lua.GetLuaTable("_G")["delayed"]);
            Time.RunFrame(0.3f);
            // DelayCall(0.5) has not fired at 0.3 s and has by 0.6 s, reading poolName when it
            // fires.
            Assert.Equal("battleUI", lua.GetLuaTable("_G")["delayed"]);
        }
        finally
        {
            Object.DestroyImmediate(go);
            Object.DestroyImmediate(poolGo);
            lua.Destroy();
        }
    }

    [Fact]
    public void WrongArgumentsFromLuaAreLuaErrorsThatPcallCatches()
    {
        LuaScriptMgr lua = StartLua();
        try
        {
            // Every wrong call is wrapped in pcall, so DoString completes. Wrong count, wrong
            // argument type, wrong self and a missing constructor each yield false and a message.
            // The final save shows the manager still works afterwards.
            object[] r = lua.DoString(@"
                local m = XDDataManager.GetInstance()
                local count, countErr = pcall(m.saveXDData, m, 'unit')
                local kind, kindErr = pcall(function() m:saveXDData('unit', '1', 5) end)
                local self, selfErr = pcall(function() m.saveXDData({}, 'unit', '1', {}) end)
                local new, newErr = pcall(XDDataManager.New)
                m:saveXDData('unit', '1', { hp = 7 })
                local out = {}
                m:getXDData('unit', '1', out)
                return count, countErr, kind, kindErr, self, selfErr, new, newErr, out.hp");
            Assert.Equal(false, r[0]);
            Assert.Contains("arguments", (string)r[1]);
            Assert.Equal(false, r[2]);
            Assert.StartsWith("[string \"chunk\"]:4: table expected", (string)r[3]);
            Assert.Equal(false, r[4]);
            Assert.Contains("XDDataManager expected", (string)r[5]);
            Assert.Equal(false, r[6]);
            Assert.Equal("XDDataManager class does not have a constructor function", r[7]);
            Assert.Equal(7.0, r[8]);
        }
        finally
        {
            Object.DestroyImmediate(XDDataManager.GetInstance().gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaErrorFromACallOutOfCSharpIsShownOnceUntilCleared()
    {
        // A unique temp directory keeps parallel or repeated runs apart. It is deleted in finally.
        string dir = Path.Combine(Path.GetTempPath(), "luaRuntimeTest" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "download", "Assets", "Lua", "app"));
        // AppMain only requires CommonService. CommonService collects every message passed to
        // onLuaError, and its Update always errors through XDDataManager.New.
        File.WriteAllText(Path.Combine(dir, "download", "Assets", "Lua", "app", "AppMain.lua"), "require 'app.CommonService'\n");
        File.WriteAllText(Path.Combine(dir, "download", "Assets", "Lua", "app", "CommonService.lua"),
            "CommonService = { shown = {} }\n" +
            "function CommonService.onLuaError(msg) table.insert(CommonService.shown, msg) end\n" +
            "function CommonService.Update() XDDataManager.New() end\n");
        string oldPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        // Lua files are read from under this variable's directory, so it is set before the manager
        // starts and restored in finally.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        LuaErrorView view = new GameObject("__luaErrorView").AddComponent<LuaErrorView>();
        LuaScriptMgr lua = StartLua();
        try
        {
            // AppMain returns nothing, so DoFile yields null.
            Assert.Null(lua.DoFile("app.AppMain"));
            view.start();
            LuaFunction update = lua.GetLuaFunction("CommonService.Update");
            for (int i = 0; i < 2; i++)
            {
                int top = update.BeginPCall();
                // Both protected calls fail and report it through PCall's return value rather than
                // by throwing.
                Assert.False(update.PCall(top, 0));
                update.EndPCall(top);
            }
            view.clear();
            // After clear, the failing Call returns null instead of throwing.
            Assert.Null(update.Call());
            // A syntax error in DoString reaches C# as a LuaException.
            Assert.Throws<LuaException>(() => lua.DoString("local x = = 1"));

            object[] shown = lua.GetLuaTable("CommonService.shown").ToArray<object>();
            Assert.Equal(2, shown.Length);
            Assert.Contains("CommonService.lua:3: XDDataManager class does not have a constructor function", (string)shown[0]);
            Assert.Equal(shown[0], shown[1]);
        }
        finally
        {
            // The manager is destroyed before the view that showed its errors. The environment
            // variable is put back before the files are deleted.
            lua.Destroy();
            view.destory();
            Object.DestroyImmediate(view.gameObject);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", oldPath);
            Directory.Delete(dir, true);
        }
    }
}
