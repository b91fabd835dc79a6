/*
 * Tests that drive the home-camera, building-click, city-map, globe, tank-camera and tank-showcase
 * components from Lua scripts, stepping simulated time with Time.RunFrame. Each test starts its
 * own LuaScriptMgr, builds the GameObjects the script looks up by name, and removes both in
 * finally. RunFrames splits a span into 0.02 s frames, so glide and callback timings can be
 * checked partway through and after the end. AssertNear compares positions and directions within a
 * tolerance.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

// The home, world-map and tank scenes as their Lua drives them through the wraps, over frames.
public class HomeSceneTests
{
    /// <summary>
    /// Passes only when the Euclidean distance is strictly below the tolerance. The failure message
    /// prints both vectors.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + " got " + actual);
    }

    /// <summary>
    /// Runs fixed 0.02 s frames. The 1e-4 slack stops float drift in t from adding a frame: 0.2
    /// gives 10 frames, not 11.
    /// </summary>
    private static void RunFrames(float seconds)
    {
        // t reaches roughly 0.2 after ten steps. Comparing against 0.1999 ends the loop there even
        // if the float sum lands slightly under 0.2.
        for (float t = 0f; t < seconds - 1e-4f; t += 0.02f)
        {
            Time.RunFrame(0.02f);
        }
    }

    /// <summary>
    /// Callers pair this with lua.Destroy() in finally, so no Lua state outlives a test.
    /// </summary>
    private static LuaScriptMgr StartLua()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        return lua;
    }

    [Fact]
    public void HomeCameraGlidesToTheTargetZoomsAndBlursAsLuaSets()
    {
        LuaScriptMgr lua = StartLua();
        GameObject camGo = new GameObject("homeCamera");
        camGo.transform.position = new Vector3(0, 10, -10);
        camGo.transform.LookAt(Vector3.zero);
        HomeSceneCameraControl2 cam = camGo.AddComponent<HomeSceneCameraControl2>();
        GameObject build = new GameObject("build");
        build.transform.position = new Vector3(5, 0, 5);
        int updates = 0;
        // Counts onUpDate invocations. The counts at 47, 62 and 80 show when the camera raises it.
        EventDelegate.Add(cam.onUpDate, () => updates++);
        try
        {
            // With no target set yet, a frame must not raise onUpDate.
            Time.RunFrame(0.02f);
            Assert.Equal(0, updates);
            // Sets a 0.39 s glide toward the building at half scale. The camera has no Blur
            // component yet, and setBlurEnabled returns false (checked at 55). After one is added
            // at 67, it returns true (checked at 76).
            object[] r = lua.DoString(@"
                local cam = UnityEngine.GameObject.Find('homeCamera'):GetComponent('HomeSceneCameraControl2')
                homeCamera = cam
                cam.animDuration = 0.39
                cam.target = UnityEngine.GameObject.Find('build'):GetComponent('Transform')
                cam.scalePara = 0.5
                return cam:setBlurEnabled(true)");
            Assert.Equal(false, r[0]);
            RunFrames(0.2f);
            // 0.2 s into the 0.39 s glide, x must sit strictly between the start (0) and the goal
            // (5).
            Assert.True(camGo.transform.position.x > 1f && camGo.transform.position.x < 4f);
            // Brings the total to 0.5 s, past the glide's end.
            RunFrames(0.3f);
            // Same angles, half the distance, around the building.
            AssertNear(new Vector3(5, 5, 0), camGo.transform.position, 1e-3f);
            AssertNear(new Vector3(0, -1, 1).normalized, camGo.transform.rotation * Vector3.forward, 1e-3f);
            // 0.39 s at 0.02 s per frame spans 20 frames. Five more frames follow the glide, so
            // onUpDate fires only while it runs.
            Assert.Equal(20, updates);

            // A mode change moved the camera another way; Lua takes the orbit up from there.
            camGo.transform.position = new Vector3(5, 0, -5);
            camGo.transform.LookAt(build.transform.position);
            Blur blur = camGo.AddComponent<Blur>();
            blur.enabled = false;
            // Mode end, delegate cleanup, rotation off, movement on, scale back to 1, blur on.
            // This time setBlurEnabled finds the Blur added above.
            r = lua.DoString(@"
                homeCamera:changeModeEnd()
                homeCamera:cleanDelegateList()
                homeCamera:setCanRotate(false)
                homeCamera:setCanMove(true)
                homeCamera.scalePara = 1
                return homeCamera:setBlurEnabled(true)");
            Assert.Equal(true, r[0]);
            Assert.True(blur.enabled);
            RunFrames(1f);
            // The expected point is 20 units from the building along the new -z direction. That is
            // twice the 10 units it stood at when scalePara rose from 0.5 to 1: (5,0,5)+(0,0,-20).
            AssertNear(new Vector3(5, 0, -15), camGo.transform.position, 1e-3f);
            // The count stays at 20 after cleanDelegateList, so the handler added at 43 no longer
            // runs.
            Assert.Equal(20, updates);
        }
        finally
        {
            Object.DestroyImmediate(camGo);
            Object.DestroyImmediate(build);
            lua.Destroy();
        }
    }

    [Fact]
    public void ClickOnAHomeBuildingRunsItsOnClick()
    {
        LuaScriptMgr lua = StartLua();
        HomeBuildControl build = new GameObject("build").AddComponent<HomeBuildControl>();
        int clicks = 0;
        EventDelegate.Add(build.onClick, () => clicks++);
        try
        {
            // Lua keeps a reference to the list, clicks once, sets onClick to nil and clicks
            // again. It returns whether it held a list and whether the field now reads nil.
            object[] r = lua.DoString(@"
                local build = UnityEngine.GameObject.Find('build'):GetComponent('HomeBuildControl')
                local list = build.onClick
                build:OnClick()
                build.onClick = nil
                build:OnClick()
                return list ~= nil, build.onClick == nil");
            Assert.Equal(new object[] { true, true }, r);
            // Only the first OnClick reaches the handler. The second, with the list cleared, runs
            // nothing.
            Assert.Equal(1, clicks);
        }
        finally
        {
            Object.DestroyImmediate(build.gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void CityMapFollowsTheDragSlidesOnAndGlidesToACity()
    {
        LuaScriptMgr lua = StartLua();
        CityFightMapMove map = new GameObject("cityMap").AddComponent<CityFightMapMove>();
        try
        {
            Time.RunFrame(0.02f);
            // moveImmediately places the map at (100,50). The drag then shifts it by (10,-5) at
            // once, without a frame.
            lua.DoString(@"
                cityMap = UnityEngine.GameObject.Find('cityMap'):GetComponent('CityFightMapMove')
                cityMap:moveImmediately({ x = 100, y = 50 })
                cityMap:OnDragStart()
                cityMap:OnDrag({ x = 10, y = -5 })");
            AssertNear(new Vector3(110, 45, 0), map.transform.localPosition, 1e-3f);
            RunFrames(0.1f);
            // While the drag is held, frames leave the map where the drag put it.
            AssertNear(new Vector3(110, 45, 0), map.transform.localPosition, 1e-3f);

            // Let go: the map slides on in the drag's direction and comes to rest.
            lua.DoString("cityMap:OnDragOut()");
            RunFrames(0.1f);
            Vector3 sliding = map.transform.localPosition;
            // 0.1 s after release, the map is past the drag end by more than 20 in x and 10 in y,
            // keeping the drag's (2,-1) heading.
            Assert.True(sliding.x > 130f && sliding.y < 35f, "at " + sliding);
            RunFrames(3f);
            Vector3 rest = map.transform.localPosition;
            RunFrames(0.1f);
            AssertNear(rest, map.transform.localPosition, 1e-3f);
            // The resting point lies on the line through (110,45) along (2,-1), where x-110 =
            // -2(y-45). For example, (130,35) gives 20 + 2·(-10) = 0.
            Assert.True(Math.Abs(rest.x - 110 + 2 * (rest.y - 45)) < 1e-2f, "at " + rest);

            // dealMoveTo glides: it is not there after 0.1 s and is there after 0.4 s in total.
            lua.DoString("cityMap:dealMoveTo({ x = -200, y = 0, z = 0 })");
            RunFrames(0.1f);
            Assert.True(map.transform.localPosition.x > -200f);
            RunFrames(0.3f);
            AssertNear(new Vector3(-200, 0, 0), map.transform.localPosition, 1e-3f);
            // dealMove shifts by the offset immediately: (-200,0)+(20,30) gives (-180,30).
            lua.DoString("cityMap:dealMove({ x = 20, y = 30 })");
            AssertNear(new Vector3(-180, 30, 0), map.transform.localPosition, 1e-3f);
        }
        finally
        {
            Object.DestroyImmediate(map.gameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void EarthTurnsAPlaceToTheCameraThenCallsBackWithTheEffectPosition()
    {
        LuaScriptMgr lua = StartLua();
        GameObject earth = new GameObject("earth");
        // A scale of 2 makes the earth's local +x reach one unit per half local unit, which the
        // checks at 193–194 rely on as world directions.
        earth.transform.localScale = new Vector3(2, 2, 2);
        GameObject yun = new GameObject("yun");
        yun.transform.parent = earth.transform;
        GameObject camGo = new GameObject("earthCamera");
        camGo.transform.position = new Vector3(0, 0, -10);
        Blur blur = camGo.AddComponent<Blur>();
        blur.enabled = false;
        EearthControl control = earth.AddComponent<EearthControl>();
        try
        {
            // The callback copies the object it is handed and effectPosition into Lua globals.
            // moveto(90,0) starts the turn, doBlurEarth turns on the Blur found through _camera,
            // and isDragNear draws the camera in.
            lua.DoString(@"
                local earth = UnityEngine.GameObject.Find('earth'):GetComponent('EearthControl')
                earth._yun = UnityEngine.GameObject.Find('earth/yun'):GetComponent('Transform')
                earth._camera = UnityEngine.GameObject.Find('earthCamera'):GetComponent('Transform')
                earth.rotationOverCallback = function(go)
                    overGo, effect = go, earth.effectPosition
                end
                earth:moveto(90, 0)
                earth:doBlurEarth(true)
                earth.isDragNear = true");
            Assert.True(blur.enabled);
            RunFrames(0.6f);
            LuaTable g = lua.GetLuaTable("_G");
            // 0.6 s in, the turn has not finished, so the callback has not run.
            Assert.Null(g["overGo"]);
            // Half way round, and the camera drawn in to 0.6 of its distance.
            AssertNear(new Vector3(0, 0, -6), camGo.transform.position, 1e-3f);
            RunFrames(0.5f);
            // The callback receives the earth GameObject itself.
            Assert.Same(earth, g["overGo"]);
            // Longitude 90 (local +x) now faces the camera, one radius out.
            AssertNear(new Vector3(0, 0, -1), earth.transform.rotation * Vector3.right, 1e-3f);
            // effectPosition is the world point one unit from the centre toward the camera at -z.
            AssertNear(new Vector3(0, 0, -1), control.effectPosition, 1e-3f);
            // The Lua global captured inside the callback carries the same z, so effectPosition
            // was already set when the callback ran.
            Assert.Equal(-1.0, (double)lua.DoString("return effect.z")[0], 3);
            // yun is a child of earth, so it would share earth's world rotation if its local
            // rotation stayed identity. A gap over 1° shows yun was turned on its own.
            Assert.True(Quaternion.Angle(earth.transform.rotation, yun.transform.rotation) > 1f);
        }
        finally
        {
            Object.DestroyImmediate(earth);
            Object.DestroyImmediate(camGo);
            lua.Destroy();
        }
    }

    [Fact]
    public void TankCameraTurnsGlidesAndLooksAtAPartThenCallsBack()
    {
        LuaScriptMgr lua = StartLua();
        GameObject tank = new GameObject("tankNode");
        GameObject turret = new GameObject("turret");
        turret.transform.parent = tank.transform;
        turret.transform.localPosition = new Vector3(0, 2, 1);
        GameObject camGo = new GameObject("tankCamera");
        camGo.transform.position = new Vector3(0, 6, -5);
        camGo.AddComponent<Renvonor.TankSceneCameraMove>();
        try
        {
            // tankNode must be set before the first frame so the camera's angles are measured
            // around it.
            lua.DoString(@"
                tankCamera = UnityEngine.GameObject.Find('tankCamera'):GetComponent('Renvonor.TankSceneCameraMove')
                tankCamera.tankNode = UnityEngine.GameObject.Find('tankNode'):GetComponent('Transform')");
            Time.RunFrame(0.02f);
            object[] r = lua.DoString(@"
                local h, z = tankCamera:getCurJiaoH(), tankCamera:getCurJiaoZ()
                tankCamera:moveToPos(90, 30)
                return h, z");
            // The camera at (0,6,-5) reads as heading 0 and height angle 45. The look point is
            // (0,1,0), 5 up and 5 back, at distance √50 (see 231).
            Assert.Equal(0.0, (double)r[0], 3);
            Assert.Equal(45.0, (double)r[1], 3);
            RunFrames(0.6f);
            float d = Mathf.Sqrt(50f);
            // After moveToPos(90,30) the camera keeps distance √50 ≈ 7.071 from (0,1,0): x =
            // -7.071·cos30 ≈ -6.124, y = 1 + 7.071·0.5 ≈ 4.536, z = 0.
            AssertNear(new Vector3(-d * Mathf.Cos(30 * Mathf.Deg2Rad), 1 + d * 0.5f, 0), camGo.transform.position, 1e-3f);

            r = lua.DoString(@"
                tankCamera:dealDragStart()
                tankCamera:dealDrag({ x = 100, y = 0 })
                tankCamera:dealDragEnd()
                tankCamera:dealDrag({ x = 100, y = 0 })
                local h = tankCamera:getCurJiaoH()
                local turret = UnityEngine.GameObject.Find('tankNode/turret'):GetComponent('Transform')
                tankCamera:dealChangLookAtTrans(turret, 0, 0, 3, 0.5, function(go) lookedAt = go end)
                return h");
            // One 100-pixel drag turns 30°, from 90 to 120. The drag after dealDragEnd adds
            // nothing, or the heading would be 150.
            Assert.Equal(120.0, (double)r[0], 3);
            LuaTable g = lua.GetLuaTable("_G");
            RunFrames(0.3f);
            // 0.3 s into the 0.5 s look-at move, the callback has not run. By 0.6 s it has run
            // with the turret Transform.
            Assert.Null(g["lookedAt"]);
            RunFrames(0.3f);
            Assert.Same(turret, g["lookedAt"]);
            // The turret's world position is (0,2,1). The camera ends 3 behind it on -z and 1
            // above it.
            AssertNear(new Vector3(0, 3, -2), camGo.transform.position, 1e-3f);

            lua.DoString("tankCamera:moveToNormalPos() tankCamera:moveToLookAt(0)");
            RunFrames(0.6f);
            // Distance 3 from the turret at a 45° height angle, heading 0: y = 2 + 2.121 ≈ 4.121,
            // z = 1 - 2.121 ≈ -1.121.
            AssertNear(new Vector3(0, 2 + 3 * Mathf.Sin(45 * Mathf.Deg2Rad), 1 - 3 * Mathf.Cos(45 * Mathf.Deg2Rad)), camGo.transform.position, 1e-3f);
            lua.DoString("tankCamera:moveToNormalLookAt() tankCamera:setCameraPos(180, 0)");
            // setCameraPos places the camera with no frame run. Heading 180 gives (0,3,4), the
            // mirror of (0,3,-2) from 248 across the turret's z = 1.
            AssertNear(new Vector3(0, 3, 4), camGo.transform.position, 1e-3f);
        }
        finally
        {
            Object.DestroyImmediate(camGo);
            Object.DestroyImmediate(tank);
            lua.Destroy();
        }
    }

    [Fact]
    public void TankSceneShowsTheChosenVehicleInPlaceOfTheLastThenRunsOnLoadEnd()
    {
        LuaScriptMgr lua = StartLua();
        GameObject node = new GameObject("tankShow");
        node.transform.position = new Vector3(3, 0, 0);
        Renvonor.TankSceneChangeTank changer = node.AddComponent<Renvonor.TankSceneChangeTank>();
        // What stands on the node when onLoadEnd runs.
        System.Collections.Generic.List<Vector3> loaded = new System.Collections.Generic.List<Vector3>();
        // Records where the node's last child stands each time onLoadEnd runs, to check the model
        // is in place before the event.
        EventDelegate.Add(changer.onLoadEnd, () => loaded.Add(node.transform.GetChild(node.transform.childCount - 1).position));
        try
        {
            lua.DoString(@"
                tankShow = UnityEngine.GameObject.Find('tankShow'):GetComponent('Renvonor.TankSceneChangeTank')
                tankShow:setTank('M1A2')");
            // setTank raises onLoadEnd within the Lua call, before any frame.
            Assert.Single(loaded);
            Transform tank = node.transform.Find("Model");
            AssertNear(new Vector3(3, 0, 0), tank.position, 1e-4f);
            AssertNear(tank.position, loaded[0], 1e-4f);
            Assert.Equal(LayerMask.NameToLayer("Tank"), tank.gameObject.layer);

            lua.DoString("tankShow:setHelicopter('AH64')");
            // One frame before the checks: by then the tank has been replaced, and two loads have
            // been recorded with a single child left.
            Time.RunFrame(0.02f);
            Assert.Equal(2, loaded.Count);
            Assert.Equal(1, node.transform.childCount);
            Transform copter = node.transform.Find("Model");
            Assert.NotSame(tank, copter);
            // UnityEngine.Object's == reports a destroyed object as null, even though the C#
            // reference is still held.
            Assert.True(tank == null);
            // The helicopter is placed 1.5 above the node, where the tank stood level with it.
            AssertNear(new Vector3(3, 1.5f, 0), copter.position, 1e-4f);
            AssertNear(copter.position, loaded[1], 1e-4f);
        }
        finally
        {
            Object.DestroyImmediate(node);
            // After this, no PrefabPool object from this test stays in the scene.
            Object.DestroyImmediate(Race.PrefabPool.GetInstance().gameObject);
            lua.Destroy();
        }
    }
}
