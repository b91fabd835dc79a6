/*
 * Each test builds game objects in C#, hands them to a Lua chunk run by a fresh LuaScriptMgr,
 * steps the engine clock with Time.RunFrame, then checks both the components and the Lua globals
 * the chunk filled. CallLua calls a global Lua function with engine objects or strings and returns
 * its results. RunFrames steps several frames at one fixed time step, and AsDelegate turns a named
 * Lua function into a C# delegate. Each test destroys its objects and the Lua state in a finally
 * block, and the light map test also resets the global light map list.
 */
using System;
using System.IO;
using LuaInterface;
using Race;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Scene and UI classes, each used by a Lua script through its wrap over engine frames: update
// schedules, the web view, atlases from JSON, inspector parameters, light maps, the scroll view,
// and Lua functions as delegates.
public class SceneAndUiTests
{
    private static LuaScriptMgr StartLua()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        return lua;
    }

    // Calls a global Lua function with objects and strings, as the game hands them over; its results.
    private static object[] CallLua(LuaScriptMgr lua, string name, params object[] args)
    {
        LuaFunction f = lua.GetLuaFunction(name);
        IntPtr L = f.GetLuaState();
        // BeginPCall pushes the function and returns the stack top to come back to. PCall runs the
        // function with the arguments pushed since then, PopValues collects every result above
        // that top, and EndPCall restores the stack.
        int top = f.BeginPCall();
        foreach (object arg in args)
        {
            // Only strings and UnityEngine.Object values can be passed; any other argument fails
            // the cast.
            if (arg is string) LuaScriptMgr.Push(L, (string)arg);
            else LuaScriptMgr.Push(L, (Object)arg);
        }
        // A Lua error makes PCall return false, so the test fails here rather than on a missing
        // result.
        Assert.True(f.PCall(top, args.Length));
        object[] results = f.PopValues(top);
        f.EndPCall(top);
        return results;
    }

    private static void RunFrames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++) Time.RunFrame(deltaTime);
    }

    [Fact]
    public void LuaSchedulesRepeatingCallbacksOnDealUpdateUntilStopped()
    {
        LuaScriptMgr lua = StartLua();
        DealUpdate deal = new GameObject("dealUpdate").AddComponent<DealUpdate>();
        int frames = 0;
        // The C# handler counts onUpDate calls, one per frame, alongside the Lua schedules.
        EventDelegate.Add(deal.onUpDate, () => frames++);
        try
        {
            lua.DoString(@"
                deal = UnityEngine.GameObject.Find('dealUpdate'):GetComponent('DealUpdate')
                function start()
                    ticks, halves = 0, 0
                    local tick = deal:addSchedule(0, function() ticks = ticks + 1 end)
                    half = deal:addSchedule(0.5, function() halves = halves + 1 end)
                    return tick, half
                end
                function stop()
                    deal:stopSchedule(half)
                    return ticks, halves
                end");
            // addSchedule hands back the handles 1 and 2 in the order the schedules were added.
            Assert.Equal(new object[] { 1.0, 2.0 }, CallLua(lua, "start"));
            // Four frames of 0.25 s make one second: the interval-0 schedule runs on every frame
            // for 4 ticks, and the 0.5 s schedule runs twice.
            RunFrames(4, 0.25f);
            Assert.Equal(new object[] { 4.0, 2.0 }, CallLua(lua, "stop"));
            // After the half-second schedule is stopped, two more frames raise ticks to 6 while
            // halves stays at 2. Calling stop again stops the same handle a second time with no
            // visible effect.
            RunFrames(2, 0.25f);
            Assert.Equal(new object[] { 6.0, 2.0 }, CallLua(lua, "stop"));
            // onUpDate fired on all six frames.
            Assert.Equal(6, frames);
        }
        finally
        {
            Object.DestroyImmediate(deal.gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaOpensAPageInTheWebViewAndHearsWhetherItLoaded()
    {
        string dir = Path.Combine(Path.GetTempPath(), "webViewTest" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string page = Path.Combine(dir, "notice.html");
        // A local file gives the web view a page it can load without a network.
        File.WriteAllText(page, "<html>notice</html>");
        LuaScriptMgr lua = StartLua();
        GameObject go = new GameObject("webView");
        // Only JWWebView is added here; the WebViewObject checked below appears once Lua opens a
        // page.
        go.AddComponent<JWWebView>();
        try
        {
            lua.DoString(@"
                loads = {}
                web = UnityEngine.GameObject.Find('webView'):GetComponent('JWWebView')
                function open(url)
                    web.completeCallBack = function(go, ok) loads[#loads + 1] = go; loads[#loads + 1] = ok end
                    web:openWebView(url)
                end
                function close() web:closeWebView() end");
            CallLua(lua, "open", "file://" + page);
            WebViewObject view = go.GetComponent<WebViewObject>();
            Assert.Equal(new object[] { "file://" + page, true }, new object[] { view.url, view.visible });
            // Opening does not answer at once; the load result arrives on a later frame.
            Assert.Empty(lua.GetLuaTable("loads").ToArray<object>());
            Time.RunFrame(0.1f);
            CallLua(lua, "open", "https://example.com/notice.html");
            Time.RunFrame(0.1f);
            // The local file reports true and the web address reports false, both with the web
            // view's own game object.
            Assert.Equal(new object[] { go, true, go, false }, lua.GetLuaTable("loads").ToArray<object>());
            Assert.Equal("https://example.com/notice.html", view.url);

            // Closing hides the view at once, and the WebViewObject is gone one frame later.
            CallLua(lua, "close");
            Assert.False(view.visible);
            Time.RunFrame(0.1f);
            Assert.Null(go.GetComponent<WebViewObject>());
        }
        finally
        {
            Object.DestroyImmediate(go);
            lua.Destroy();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void LuaLoadsAtlasSpritesFromTexturePackerJson()
    {
        LuaScriptMgr lua = StartLua();
        UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
        // A sprite is already in the atlas to show that loading replaces the list rather than
        // adding to it.
        atlas.spriteList.Add(new UISpriteData { name = "old" });
        TextAsset json = new TextAsset(@"{""frames"": {
            ""icons/coin.png"": {""frame"": {""x"": 2, ""y"": 4, ""w"": 30, ""h"": 28}, ""rotated"": false, ""trimmed"": true,
                ""spriteSourceSize"": {""x"": 1, ""y"": 3, ""w"": 30, ""h"": 28}, ""sourceSize"": {""w"": 32, ""h"": 32}},
            ""tank.png"": {""frame"": {""x"": 40, ""y"": 0, ""w"": 64, ""h"": 64}, ""rotated"": false, ""trimmed"": false,
                ""spriteSourceSize"": {""x"": 0, ""y"": 0, ""w"": 64, ""h"": 64}, ""sourceSize"": {""w"": 64, ""h"": 64}}},
            ""meta"": {""image"": ""common.png""}}");
        try
        {
            lua.DoString(@"function load(json)
                    NGUIJsonTool.LoadSpriteData(UnityEngine.GameObject.Find('atlas'):GetComponent('UIAtlas'), json)
                end");
            // TextAsset is a UnityEngine.Object, so CallLua pushes it through the object overload.
            CallLua(lua, "load", json);

            Assert.Null(atlas.GetSprite("old"));
            // Names lose their ".png" but keep the folder. For the trimmed coin, left 1 and top 3
            // come from spriteSourceSize, while right 32-1-30 = 1 and bottom 32-3-28 = 1 come from
            // the 32 by 32 sourceSize.
            UISpriteData coin = atlas.GetSprite("icons/coin");
            Assert.Equal(new[] { 2, 4, 30, 28, 1, 1, 3, 1 }, new[] { coin.x, coin.y, coin.width, coin.height,
                coin.paddingLeft, coin.paddingRight, coin.paddingTop, coin.paddingBottom });
            UISpriteData tank = atlas.GetSprite("tank");
            // The untrimmed tank fills its 64 by 64 source, so its padding is 0.
            Assert.Equal(new[] { 40, 0, 64, 64, 0, 0 }, new[] { tank.x, tank.y, tank.width, tank.height,
                tank.paddingLeft, tank.paddingBottom });
        }
        finally
        {
            Object.DestroyImmediate(atlas.gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaReadsAndChangesInspectorParametersOfParaSetting()
    {
        LuaScriptMgr lua = StartLua();
        ParaSetting para = new GameObject("para").AddComponent<ParaSetting>();
        para.StringPara = "boss";
        para.FloatPara = 1.5f;
        try
        {
            lua.DoString(@"
                function tune()
                    local para = UnityEngine.GameObject.Find('para'):GetComponent('ParaSetting')
                    local before = { para.StringPara, para.FloatPara, para.BoolPara }
                    para.StringPara = para.StringPara .. '2'
                    para.FloatPara = para.FloatPara * 2
                    para.BoolPara = not para.BoolPara
                    return before[1], before[2], before[3]
                end");
            // Lua sees the values set in C#: the float as the Lua number 1.5 and BoolPara at its
            // default, false.
            Assert.Equal(new object[] { "boss", 1.5, false }, CallLua(lua, "tune"));
            // The writes made in Lua land on the component's fields.
            Assert.Equal(new object[] { "boss2", 3f, true }, new object[] { para.StringPara, para.FloatPara, para.BoolPara });
        }
        finally
        {
            Object.DestroyImmediate(para.gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaSwitchesSceneLightMapsOffAndToOtherMaps()
    {
        LuaScriptMgr lua = StartLua();
        MeshRenderer house = new GameObject("house").AddComponent<MeshRenderer>();
        Texture2D day = new Texture2D(512, 512, TextureFormat.RGB24, false);
        Texture2D night = new Texture2D(512, 512, TextureFormat.RGB24, false);
        Vector4 offset = new Vector4 { x = 0.5f, y = 0.5f, z = 0.25f, w = 0f };
        GameObject go = new GameObject("lightMap");
        // The object stays inactive while its fields are filled, so the component's start-up, run
        // when the object is activated below, finds the maps and renderer info already in place.
        go.SetActive(false);
        SceneLightMap map = go.AddComponent<SceneLightMap>();
        map.m_Lightmaps = new[] { day };
        map.m_RendererInfo = new[] { new SceneLightMap.RendererInfo { renderer = house, lightmapIndex = 0, lightmapOffsetScale = offset } };
        try
        {
            go.SetActive(true);
            Assert.Same(day, LightmapSettings.lightmaps[0].lightmapColor);
            Assert.Equal(0, house.lightmapIndex);
            // Activation applied the renderer's map index and scale-offset from RendererInfo.
            Assert.Equal(offset, house.lightmapScaleOffset);

            lua.DoString(@"
                map = UnityEngine.GameObject.Find('lightMap'):GetComponent('SceneLightMap')
                function off() map.isOpen = false; map:reloadLightMap() end
                function toNight(night)
                    map.m_Lightmaps = { night }
                    map.isOpen = true
                    map:reloadLightMap()
                    return map.isOpen
                end");
            // With isOpen false, reloadLightMap clears the global light map list and sets the
            // renderer's index to -1.
            CallLua(lua, "off");
            Assert.Empty(LightmapSettings.lightmaps);
            Assert.Equal(-1, house.lightmapIndex);
            Time.RunFrame(0.1f);
            // The Lua table { night } becomes the texture array; reloading puts night at index 0
            // and gives the renderer index 0 back.
            Assert.Equal(new object[] { true }, CallLua(lua, "toNight", night));
            Assert.Same(night, LightmapSettings.lightmaps[0].lightmapColor);
            Assert.Equal(0, house.lightmapIndex);
        }
        finally
        {
            Object.DestroyImmediate(go);
            Object.DestroyImmediate(house.gameObject);
            // LightmapSettings is global engine state, so it is emptied for the tests that follow.
            LightmapSettings.lightmaps = new LightmapData[0];
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaScrollViewLoadsItemsInViewAndAsksForMoreAtTheBottom()
    {
        LuaScriptMgr lua = StartLua();
        GameObject view = new GameObject("scrollView");
        view.AddComponent<JWDynamicLoadScrollview>();
        GameObject list = new GameObject("list");
        // The list is a child of the view so that Lua can find it by the path 'scrollView/list'.
        list.transform.parent = view.transform;
        GameObject[] items = new GameObject[6];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new GameObject("item" + i);
            items[i].transform.parent = list.transform;
            // The items sit 100 units apart, at y = 0, -100 and so on down to -500.
            items[i].transform.localPosition = new Vector3(0, -100 * i, 0);
        }
        try
        {
            lua.DoString(@"
                asked = {}
                function setup()
                    local scroll = UnityEngine.GameObject.Find('scrollView'):GetComponent('Race.JWDynamicLoadScrollview')
                    scroll:setContainer(UnityEngine.GameObject.Find('scrollView/list'))
                    scroll:setMaxSize(400, 250)
                    scroll:setDuration(0.5)
                    scroll.onBottomNeedAdd = function(go)
                        asked[#asked + 1] = go
                        scroll:setneedCheck(false)
                    end
                    scroll:setneedCheck(true)
                end");
            CallLua(lua, "setup");
            RunFrames(2, 0.25f);
            // At rest, only item0 and item1, at y 0 and -100, are active.
            Assert.Equal(new[] { true, true, false, false, false, false }, Array.ConvertAll(items, item => item.activeSelf));
            Assert.Empty(lua.GetLuaTable("asked").ToArray<object>());

            // The player drags the list up by four items.
            list.transform.localPosition = new Vector3(0, 400, 0);
            RunFrames(4, 0.25f);
            // After the list moves up by 400, items 3 to 5 sit at y 100, 0 and -100 relative to
            // the view and are the ones active; item2, now at 200, is not.
            Assert.Equal(new[] { false, false, false, true, true, true }, Array.ConvertAll(items, item => item.activeSelf));
            // The bottom was reached, so Lua heard the view once. Its callback turned checking
            // off, which keeps it from asking again on the later frames.
            Assert.Equal(new object[] { view }, lua.GetLuaTable("asked").ToArray<object>());
        }
        finally
        {
            Object.DestroyImmediate(view);
            lua.Destroy();
        }
    }

    // As a wrap reads a delegate argument: the Lua function at the top of the stack, asked for as T.
    private static T AsDelegate<T>(LuaScriptMgr lua, string name) where T : class
    {
        LuaFunction f = lua.GetLuaFunction(name);
        // BeginPCall leaves the function on top of the stack, where GetNetObject reads it as a
        // delegate of type T; EndPCall then restores the stack.
        int top = f.BeginPCall();
        // The 'as' cast makes a conversion the factory cannot perform come back as null instead of
        // throwing.
        T d = LuaScriptMgr.GetNetObject(f.GetLuaState(), -1, typeof(T)) as T;
        f.EndPCall(top);
        return d;
    }

    [Fact]
    public void LuaFunctionsPassAsCSharpDelegatesThroughDelegateFactory()
    {
        LuaScriptMgr lua = StartLua();
        DealUpdate deal = new GameObject("dealUpdate").AddComponent<DealUpdate>();
        try
        {
            lua.DoString(@"
                frames = 0
                function onFrame() frames = frames + 1 end
                function axis(name) if name == 'Vertical' then return 1 end return -0.5 end
                function touches() return 2 end
                function noX(text, index, c) if c == string.byte('x') then return 0 end return c end
                EventDelegate.Add(UnityEngine.GameObject.Find('dealUpdate'):GetComponent('DealUpdate').onUpDate, onFrame)");
            RunFrames(2, 0.1f);
            // Two frames give two calls; the count comes back as the Lua number 2.0.
            Assert.Equal(2.0, lua.GetLuaTable("_G")["frames"]);

            UICamera.GetAxisFunc axis = AsDelegate<UICamera.GetAxisFunc>(lua, "axis");
            // axis answers 1 only for "Vertical" and -0.5 for any other name.
            Assert.Equal(new[] { 1f, -0.5f }, new[] { axis("Vertical"), axis("Horizontal") });
            Assert.Equal(2, AsDelegate<UICamera.GetTouchCountCallback>(lua, "touches")());
            UIInput.OnValidate noX = AsDelegate<UIInput.OnValidate>(lua, "noX");
            // The char reaches Lua as its code, which is why noX compares it with
            // string.byte('x'). Returning 0 gives '\0', and any other code comes back as the same
            // char.
            Assert.Equal(new[] { 'a', '\0' }, new[] { noX("", 0, 'a'), noX("", 0, 'x') });
            // A delegate type the factory does not know gives null.
            Assert.Null(AsDelegate<Action<int>>(lua, "touches"));
        }
        finally
        {
            Object.DestroyImmediate(deal.gameObject);
            lua.Destroy();
        }
    }
}
