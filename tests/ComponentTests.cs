/*
 * Builds GameObjects by hand, attaches the game's components and drives them with Time.RunFrame
 * steps of fixed seconds, then asserts on transforms, materials, active flags and pool results.
 * RebuildCountingPanel lets the shader-sprite test count how often its panel is switched on. The
 * pool tests pair an object carrying a SpawnPool with a manager whose poolName matches that
 * object's name. They call the manager's static destory before destroying the objects. Most tests
 * destroy what they create in finally blocks, so a failed assert leaves nothing behind for later
 * tests.
 */
using System;
using PathologicalGames;
using Race;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;
using Object = UnityEngine.Object;

// Counts how often the panel is switched on, i.e. asked to rebuild its draw calls.
public class RebuildCountingPanel : UIPanel
{
    /// <summary>
    /// Incremented only by OnEnable. The shader-sprite test expects 4, which covers the enable from
    /// AddComponent on the active object plus the switches made by ShowGray, ShowShaderSprite and
    /// ShowNormal.
    /// </summary>
    public int enables;

    private void OnEnable() { enables++; }
}

// Game components used straight from C# over engine frames: the shader sprite over its atlas, a
// tank driving a waypoint circuit, the shell and buff pools, the battle camera's two views and the
// screenshot manager.
public class ComponentTests
{
    /// <summary>
    /// Compares straight-line distance with a strict less-than, so a tolerance of 0 can never pass;
    /// both vectors go into the failure message.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void ShaderSpriteShowsGrayOrCustomShaderOverTheAtlasAndRebuildsItsPanel()
    {
        // The sprite and atlas share one child object under the panel. The atlas material gets a
        // real shader and a 4x4 texture so later asserts can check that swapped materials keep
        // that texture.
        GameObject panelGo = new GameObject("shaderSpritePanel");
        RebuildCountingPanel panel = panelGo.AddComponent<RebuildCountingPanel>();
        GameObject spriteGo = new GameObject("sprite");
        spriteGo.transform.parent = panelGo.transform;
        UIAtlas atlas = spriteGo.AddComponent<UIAtlas>();
        atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        atlas.spriteMaterial.mainTexture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        UIShaderSprite sprite = spriteGo.AddComponent<UIShaderSprite>();
        sprite.atlas = atlas;
        try
        {
            Assert.Same(atlas.spriteMaterial, sprite.material);

            sprite.ShowGray();
            // ShowGray yields a material with the gray shader and the atlas texture, while the
            // atlas material keeps its own shader, so the swap does not edit the shared atlas
            // material.
            Assert.Equal("Unlit/Transparent Colored Gray", sprite.material.shader.name);
            Assert.Same(atlas.spriteMaterial.mainTexture, sprite.material.mainTexture);
            Assert.Equal("Unlit/Transparent Colored", atlas.spriteMaterial.shader.name);

            sprite.setShader("Custom/Outline");
            sprite.ShowShaderSprite();
            Assert.Equal("Custom/Outline", sprite.material.shader.name);
            Assert.Same(atlas.spriteMaterial.mainTexture, sprite.material.mainTexture);

            sprite.ShowNormal();
            // ShowNormal returns to the exact atlas material object, and the panel ends enabled
            // after all the switches.
            Assert.Same(atlas.spriteMaterial, sprite.material);
            Assert.Equal(4, panel.enables);
            Assert.True(panel.enabled);
        }
        finally
        {
            Object.DestroyImmediate(panelGo);
        }
    }

    [Fact]
    public void TankDrivesAlongTheCircuitFromStartToEndWaypointAndCallsBack()
    {
        GameObject pathway = new GameObject("testPathway");
        WaypointCircuit circuit = pathway.AddComponent<WaypointCircuit>();
        // A 20 by 20 square on the ground plane, visited in order: +z to waypoint 1, then +x to
        // waypoint 2, then back to waypoint 3.
        Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(20, 0, 0) };
        circuit.Waypoints = new Transform[corners.Length];
        for (int i = 0; i < corners.Length; i++)
        {
            GameObject point = new GameObject("p" + i);
            point.transform.parent = pathway.transform;
            point.transform.position = corners[i];
            circuit.Waypoints[i] = point.transform;
        }
        GameObject target = new GameObject("tankTarget");
        GameObject tank = new GameObject("tank");
        WaypointProgressTracker tracker = tank.AddComponent<WaypointProgressTracker>();
        tracker.target = target.transform;
        TankMoveAI ai = tank.AddComponent<TankMoveAI>();
        ai.m_Target = target.transform;
        int reached = 0;
        try
        {
            // Move runs from waypoint 0 to waypoint 2. Before any frame it places the tank at
            // (0,0,-1), one unit behind waypoint 0 on the side away from waypoint 1.
            ai.Move(0, 2, circuit, 10f, () => reached++);
            AssertNear(new Vector3(0, 0, -1), tank.transform.position, 1e-4f);

            // At most 300 frames of 0.05 s, which is 15 s of game time. The loop stops on the
            // first callback, so a tank that never arrives fails the count check instead of
            // looping on.
            for (int frame = 0; frame < 300 && reached == 0; frame++)
            {
                Time.RunFrame(0.05f);
            }
            Assert.Equal(1, reached);
            Assert.True(Vector3.Distance(corners[2], tank.transform.position) < 5f, "tank at " + tank.transform.position);
            // Past the corner at waypoint 1 the tank has turned onto the second leg (+x).
            Assert.True(tank.transform.position.x > 10f && tank.transform.position.z > 15f);

            // Once arrived, the tank stays put for a further frame and the callback does not fire
            // again.
            Vector3 stopped = tank.transform.position;
            Time.RunFrame(0.05f);
            Assert.Equal(1, reached);
            AssertNear(stopped, tank.transform.position, 1e-4f);
        }
        finally
        {
            Object.DestroyImmediate(tank);
            Object.DestroyImmediate(target);
            Object.DestroyImmediate(pathway);
        }
    }

    /// <summary>
    /// The template is deactivated so it does nothing in the scene itself; the shell test checks
    /// that spawned copies are active.
    /// </summary>
    private static Transform MakePrefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab.transform;
    }

    [Fact]
    public void ShellsComeFromTheNamedPoolAndAreReusedAfterDespawn()
    {
        // This object's name is the poolName given to the manager below.
        GameObject poolGo = new GameObject("BombPool");
        poolGo.AddComponent<SpawnPool>();
        GameObject managerGo = new GameObject("bombManager");
        managerGo.transform.position = new Vector3(5, 1, 2);
        BombManager manager = managerGo.AddComponent<BombManager>();
        manager.poolName = "BombPool";
        manager.prefabBombTank = MakePrefab("BombTank");
        try
        {
            Transform shell = manager.getBattleBomb(BombManager.Type.tank);
            Assert.True(shell.gameObject.activeSelf);
            Assert.StartsWith("BombTank", shell.name);
            AssertNear(new Vector3(5, 1, 2), shell.position, 1e-4f);
            Assert.Null(manager.getBattleBomb(BombManager.Type.none));

            // While the first shell is out, a second request gets a new instance. After despawn
            // the first is deactivated, and the next request hands back that same instance, active
            // again.
            Transform second = manager.getBattleBomb(BombManager.Type.tank);
            Assert.NotSame(shell, second);
            manager.destoryBattleBomb(shell);
            Assert.False(shell.gameObject.activeSelf);
            Assert.Same(shell, manager.getBattleBomb(BombManager.Type.tank));
            Assert.True(shell.gameObject.activeSelf);
        }
        finally
        {
            // The static destory runs while the pool and manager objects still exist. The prefab
            // is reached through the manager's field after its object is gone.
            BombManager.destory();
            Object.DestroyImmediate(managerGo);
            Object.DestroyImmediate(poolGo);
            Object.DestroyImmediate(manager.prefabBombTank.gameObject);
        }
    }

    [Fact]
    public void BuffVisualsShareTheBurnIconAndOnlyListedTypesSpawn()
    {
        GameObject poolGo = new GameObject("BuffPoolTest");
        poolGo.AddComponent<SpawnPool>();
        GameObject buffGo = new GameObject("buffPool");
        BuffPool buffs = buffGo.AddComponent<BuffPool>();
        buffs.poolName = "BuffPoolTest";
        buffs.prefabBurn = MakePrefab("Burn");
        try
        {
            // getShowEffectType works on ints: both burn variants map to the burn visual, and fix
            // maps to itself.
            Assert.Equal((int)BuffPool.Type.burn, BuffPool.getShowEffectType((int)BuffPool.Type.normal_burn));
            Assert.Equal((int)BuffPool.Type.burn, BuffPool.getShowEffectType((int)BuffPool.Type.cannot_clear_burn));
            Assert.Equal((int)BuffPool.Type.fix, BuffPool.getShowEffectType((int)BuffPool.Type.fix));

            Transform burn = buffs.getBuff((BuffPool.Type)BuffPool.getShowEffectType((int)BuffPool.Type.normal_burn));
            Assert.StartsWith("Burn", burn.name);
            Assert.Null(buffs.getBuff(BuffPool.Type.damage));
            buffs.destoryBuff(burn);
            Assert.False(burn.gameObject.activeSelf);
        }
        finally
        {
            BuffPool.destory();
            Object.DestroyImmediate(buffGo);
            Object.DestroyImmediate(poolGo);
            Object.DestroyImmediate(buffs.prefabBurn.gameObject);
        }
    }

    [Fact]
    public void CameraSwitchesBetweenFollowViewAndTheFarOrbitView()
    {
        GameObject cam = new GameObject("rotateCamera");
        // Pitched 45 degrees down from (0,10,-10), the camera looks straight at the ground point
        // (0,0,0), which the orbit checks use as centre.
        cam.transform.position = new Vector3(0, 10, -10);
        cam.transform.rotation = Quaternion.Euler(45, 0, 0);
        RotateCamera rotate = cam.AddComponent<RotateCamera>();
        GameObject follow = new GameObject("followPoint");
        follow.transform.position = new Vector3(1, 8, -6);
        rotate.followTarget = follow.transform;
        try
        {
            Time.RunFrame(0.05f);
            Assert.False(rotate.enabled);

            rotate.switchCameraState();
            Assert.Equal(2, rotate.cameraState);
            // Orbit view: 45 degrees of yaw round the ground point (0,0,0) and 24 units lower.
            Vector3 orbit = Quaternion.Euler(0, 45, 0) * new Vector3(0, 0, -10);
            // Rotating (0,0,-10) by 45 degrees of yaw gives about (-7.07,0,-7.07), so the expected
            // position is about (-7.07,-14,-7.07).
            AssertNear(new Vector3(orbit.x, 10 - 24, orbit.z), cam.transform.position, 1e-3f);
            // The forward axis scaled by the distance to the origin must equal the vector to the
            // origin, so the camera faces (0,0,0) after the move.
            AssertNear(Vector3.zero - cam.transform.position, cam.transform.TransformDirection(Vector3.forward) * (Vector3.zero - cam.transform.position).magnitude, 1e-3f);

            // A second switch gives state 1 and puts the camera exactly on the follow point
            // (1,8,-6).
            rotate.switchCameraState();
            Assert.Equal(1, rotate.cameraState);
            AssertNear(follow.transform.position, cam.transform.position, 1e-4f);
        }
        finally
        {
            Object.DestroyImmediate(cam);
            Object.DestroyImmediate(follow);
        }
    }

    [Fact]
    public void ScreenshotCallbackIsLeftUncalledOffTheDevices()
    {
        // Counts callback calls; two frames pass after saveScreenshot and the count must stay 0.
        int called = 0;
        CustomScreenshotManager.GetInstance().saveScreenshot("shot.png", "album", () => called++);
        Time.RunFrame(0.05f);
        Time.RunFrame(0.05f);
        Assert.Equal(0, called);
        Object.DestroyImmediate(CustomScreenshotManager.GetInstance().gameObject);
    }
}
