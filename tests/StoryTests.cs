using System;
using System.Collections.Generic;
using System.Reflection;
using Battle;
using LuaInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Xunit;
using Object = UnityEngine.Object;

// The story battles as the game plays them: a Lua script does the game's part through the wraps.
// It starts a battle held by the story, and each refresh the story sends plays the story's next
// step (a 3D animation, a CG, a dialog, unit entry or the start of the fight), over frames of the
// engine stand-in.
public class StoryTests
{
    private const float Frame = 0.05f;

    private const string GameLua = @"
        fm = Battle.FightModule.GetInstance()
        heard, story = {}, {}
        function hear(s) heard[#heard + 1] = s end
        function csLoadSkillLoad(pool) pool:loadPrefab('UIPrefab/Battle/Lod21', 21) end
        function csLoadSkillEffect(pool) end
        function csOnTankEnter(n) hear('tankEnter') end
        function csStoryNext(n) hear('next' .. n) return true end
        -- Each refresh plays the story's next step.
        function csStoryRefresh(n)
            hear('refresh' .. n)
            local s = table.remove(story, 1)
            if s then s() end
            return true
        end
        function csDoTimerEnd(n) hear('timerEnd') fm:play3DAnim('scaleBig', 0) end

        -- A unit as the server sends it (the layout of Battle.UnitData.parseData).
        function unitData(id, type, model)
            local d = Battle.UnitData.create()
            local w = d:getWriter()
            w:WriteInt(id) w:WriteInt(type) w:WriteBool(false) w:WriteBool(id == 11)
            w:WriteLong(1000) w:WriteLong(1000) w:WriteInt(0) w:WriteInt(0)
            w:WriteString('Unit/Prefab/' .. model)
            for i = 1, 4 do w:WriteString('') end
            w:WriteString(model .. id)
            for i = 1, 6 do w:WriteInt(0) end
            w:WriteIntArray({ 100 })
            w:WriteBool(false) w:WriteBool(false)
            for i = 1, 4 do w:WriteInt(0) end
            d:parseData()
            return d
        end

        -- A battle the story holds: its first refresh comes when the units are loaded.
        function begin()
            fm:onBattleBegin(1, 1)
            fm:setStoryControlFighting(true)
            fm:onPrepareFirstFight(1)
            fm:loadUnit(unitData(11, 1, 'Tank'))
            fm:loadUnit(unitData(12, 4, 'ArmoredCar'))
            fm:loadUnit(unitData(1, 1, 'Tank'))
            fm:onUnitsLoadFinish(1)
        end";

    private LuaScriptMgr lua;

    // What the battle scene holds: UIRoot2D with its Camera, and the pathway of one fight, with a
    // circuit per unit id ending where it stands.
    private static void MakeBattleScene()
    {
        GameObject root = new GameObject("UIRoot2D");
        root.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = root.transform;
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<AudioListener>();

        Transform fight = new GameObject("1").transform;
        fight.parent = new GameObject("pathway").transform;
        BattleTests.Point(fight, "Attack", Vector3.zero);
        BattleTests.Point(fight, "Defense", new Vector3(0, 0, 40));
        BattleTests.Path(fight, "11", new Vector3(-8, 0, 0), Vector3.forward);
        BattleTests.Path(fight, "12", new Vector3(8, 0, 0), Vector3.forward);
        BattleTests.Path(fight, "1", new Vector3(0, 0, 40), -Vector3.forward);
    }

    private void Start(string story)
    {
        MakeBattleScene();
        lua = new LuaScriptMgr();
        lua.Start();
        lua.DoString(GameLua);
        lua.DoString("story = { " + story + " } begin()");
        Time.RunFrame(Frame);
    }

    private void End()
    {
        SceneManager.LoadScene("Empty");
        Time.RunFrame(Frame);
        lua.Destroy();
    }

    private string Heard()
    {
        return string.Join(",", lua.DoString("return table.unpack(heard)"));
    }

    // The effects shown so far.
    private HashSet<string> effects = new HashSet<string>();

    // Runs one frame and notes the effects on show.
    private void RunFrame()
    {
        Time.RunFrame(Frame);
        if (SkillEffectPool.getInstance() != null)
        {
            foreach (Transform t in SkillEffectPool.getInstance().gameObject.GetComponentsInChildren<Transform>())
            {
                effects.Add(t.name);
            }
        }
    }

    private void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame)
        {
            RunFrame();
        }
    }

    // Runs frames until Lua has heard what, for at most the given seconds.
    private void RunUntil(string what, float seconds)
    {
        for (float t = 0; !Heard().EndsWith(what); t += Frame)
        {
            Assert.True(t < seconds, "still waiting for " + what + " after " + seconds + " s; heard " + Heard());
            RunFrame();
        }
    }

    private static Unit U(int id)
    {
        return BattleControl.GetInstance().getUnitById(id);
    }

    private static GameObject MainCamera()
    {
        return BattleControl.GetInstance().mainCamera;
    }

    // An animator parameter as the story left it (the stand-in keeps them).
    private static float Param(Animator animator, string name)
    {
        var values = (Dictionary<string, float>)typeof(Animator).GetField("parameters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(animator);
        float value;
        values.TryGetValue(name, out value);
        return value;
    }

    private static bool Stands(params int[] ids)
    {
        foreach (int id in ids)
        {
            if (U(id).state != Unit.UnitState.stand || Vector3.Distance(U(id).standPosition, U(id)._transform.position) > 5)
            {
                return false;
            }
        }
        return true;
    }

    [Fact]
    public void DesertStoryLooksOverTheBattleHasTheTanksHitAndOpensTheGate()
    {
        Start(@"function() fm:playDialogSound('Sound/Story/desert_1.mp3', 0) end,
            function() fm:playNextStoryStep(1, 1) end,
            function() fm:playNextStoryStep(5, 1) end");
        try
        {
            AudioSource dialog = JWSoundManager.GetInstance().getSoundObj(-1).GetComponent<AudioSource>();
            Assert.Equal("desert_1", dialog.clip.name);
            Assert.True(dialog.isPlaying);

            lua.DoString("fm:play3DAnim('lookScene', 0)");
            Animator camera = MainCamera().GetComponent<Animator>();
            Assert.Equal(98, Param(camera, "Int"));
            Assert.False(MainCamera().GetComponent<RotateCamera>().enabled);
            RunUntil("refresh1,next1,refresh1", 5);
            // The flyover is over: the view is the player's again, tank 1 of the backdrop is
            // wrecked, and the units drive in, but the story holds the fight.
            Assert.Equal(0, Param(camera, "Int"));
            Assert.True(MainCamera().GetComponent<RotateCamera>().enabled);
            Assert.Null(GameObject.Find("tank1"));
            Assert.NotNull(GameObject.Find("tank0"));
            Run(3);
            Assert.True(Stands(11, 12, 1));
            Assert.False(BattleControl.GetInstance().isFighting);

            lua.DoString("fm:play3DAnim('hitTank', 0)");
            Run(4.1f);
            Assert.Null(GameObject.Find("tank0"));
            Assert.Null(GameObject.Find("tank2"));

            lua.DoString("fm:play3DAnim('openDoor', 0)");
            Assert.Equal(99, Param(camera, "Int"));
            Assert.True(GameObject.Find("Animation(Clone)/desert2_men").GetComponent<Animator>().enabled);
            RunUntil("tankEnter", 6);
            Assert.Equal("refresh1,next1,refresh1,next1,refresh1,tankEnter", Heard());
            Assert.True(BattleControl.GetInstance().isFighting);
            // All along, the backdrop battle fired its machine guns, guns and bombs.
            Assert.Contains("Boss_2_JiQiangFire(Clone)", effects);
            Assert.Contains("Fire_Artillery_01(Clone)", effects);
            Assert.Contains("Desert2_HongZha(Clone)", effects);
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void ForestStoryDrivesTheLoadedModelsThroughItsCGThenTheUnitsEnter()
    {
        Start(@"function() fm:playCG('CG_4-7', 1) end,
            function() fm:playNextStoryStep(1, 2) end");
        try
        {
            // The battle's camera and tanks are hidden while the CG plays.
            Assert.Null(GameObject.Find("Game/Tanks"));
            Assert.False(MainCamera().activeSelf);
            Transform cg = GameObject.Find("CG_4-7(Clone)").transform;
            HashSet<string> models = new HashSet<string>();
            for (int i = 1; i <= 8; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Transform seat = cg.Find("tank/tank" + i + "/" + i + "_" + j);
                    Assert.Equal(1, seat.childCount);
                    Transform model = seat.GetChild(0);
                    models.Add(model.name);
                    Assert.True(model.GetComponent<Animation>().IsPlaying(Unit.anim_run));
                    Assert.NotNull(model.Find("Common_Smok(Clone)"));
                }
            }
            // Every seat holds the model of one of the player's units (ids 11 to 16).
            Assert.Subset(new HashSet<string> { "Tank(Clone)", "ArmoredCar(Clone)" }, models);

            RunUntil("refresh1,next1,refresh1", 12);
            Assert.False(cg.gameObject.activeSelf);
            Assert.True(MainCamera().activeSelf);
            Assert.NotNull(GameObject.Find("Game/Tanks"));
            Run(3);
            Assert.True(Stands(11, 12, 1));
            lua.DoString("fm:playNextStoryStep(5, 2)");
            Assert.Equal("refresh1,next1,refresh1,tankEnter", Heard());
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void PortStoryPlaysItsActsAndTheShipStopsAtItsAttackEvent()
    {
        Start(@"function() fm:playCG('CG_3-6', 1) end,
            function() fm:playCG('CG_3-6', 2) end,
            function() fm:playCG('CG_3-6', 4) end,
            function() fm:playNextStoryStep(2, 3) end,
            function() fm:playNextStoryStep(5, 3) end");
        try
        {
            Assert.False(MainCamera().activeSelf);
            Transform cg = GameObject.Find("CG_3-6(Clone)").transform;
            Animator ship = cg.Find("zhanjian1/zhanjianxin").GetComponent<Animator>();
            Assert.False(ship.enabled);
            RunUntil("refresh1,next1,refresh1", 5.5f);
            // Act 2: the camera moves, and 6 s later the ship sails and fires.
            Assert.Equal(1, Param(cg.Find("camera/camera3 (1)").GetComponent<Animator>(), "State"));
            Run(6.1f);
            Assert.True(ship.enabled);
            Assert.Equal(1, Param(ship, "Speed"));
            Assert.True(cg.Find("sound/pao").GetComponent<AudioSource>().isPlaying);
            // The ship's clip reaches its attack event (the engine's part): the ship stops.
            ship.GetComponent<JWDealAnimationAttack>().onAttack(0);
            Assert.Equal(0, Param(ship, "Speed"));
            // Act 2 moves the story two steps; act 4 gives the view back to the battle at once.
            RunUntil("refresh1,next1,next1,refresh1,next1,refresh1", 3.5f);
            Assert.False(cg.gameObject.activeSelf);
            Assert.True(MainCamera().activeSelf);
            Run(3);
            Assert.True(Stands(11, 12, 1));

            // Act 11, the end CG: the camera's attack event freezes it and blurs the view.
            lua.DoString("fm:playCG('CG_3-6', 11)");
            Run(1.1f);
            Assert.False(MainCamera().activeSelf);
            Transform end = GameObject.Find("CG_3-6-2(Clone)").transform;
            UnityStandardAssets.ImageEffects.Blur blur = end.Find("camera/Camera").GetComponent<UnityStandardAssets.ImageEffects.Blur>();
            Assert.False(blur.enabled);
            Assert.Equal(1, Param(end.Find("zhanjian").GetComponent<Animator>(), "Speed"));
            end.Find("camera").GetComponent<JWDealAnimationAttack>().onAttack(0);
            Assert.Equal(0, Param(end.Find("zhanjian").GetComponent<Animator>(), "Speed"));
            Assert.Equal(0, Param(end.Find("camera").GetComponent<Animator>(), "Speed"));
            Run(1);
            Assert.True(blur.enabled);
            Assert.Equal(5, blur.iterations);
            RunUntil("tankEnter", 3);
            Assert.Equal("refresh1,next1,refresh1,next1,next1,refresh1,next1,refresh1,next4,refresh4,tankEnter", Heard());
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void BombStoryLaunchesTheMissileThenItsCountdownEndsInTheExplosion()
    {
        Start(@"function() end,
            function() fm:play3DAnim('scaleSmall', 0) end,
            function() end,
            function() fm:playNextStoryStep(5, 4) end");
        try
        {
            // The launch, seen from the launcher, with a 10 s clock waiting off screen.
            Vector3 view = MainCamera().transform.position;
            lua.DoString("fm:play3DAnim('fasheHeDan', 10)");
            Assert.Equal(100, Param(MainCamera().GetComponent<Animator>(), "Int"));
            Assert.Equal(GameObject.Find("HeDanFaShe(Clone)").transform.position, MainCamera().transform.parent.position);
            Transform clock = GameObject.Find("UIRoot2D/TimerClock").transform;
            Assert.False(clock.Find("Timer").gameObject.activeSelf);
            Assert.Equal("10", clock.Find("Timer/Secnd").GetComponent<UILabel>().text);

            // 10 s on, the missile's flight is shown with its sky turning, and the clock appears.
            RunUntil("refresh1,next1,refresh1", 10.5f);
            Camera flight = GameObject.Find("StoryHeDan(Clone)/Camera").GetComponent<Camera>();
            Material sky = flight.GetComponent<Skybox>().material;
            Assert.Equal(view, MainCamera().transform.position, new Vector3Comparer());
            Assert.Equal(0, Param(MainCamera().GetComponent<Animator>(), "Int"));
            Assert.True(clock.Find("Timer").gameObject.activeSelf);

            // Lua shrinks the flight view into a corner: the clock starts and the units enter.
            RunUntil("refresh1,next1,refresh1,next1,refresh1", 1);
            Assert.Equal(0.7f, flight.rect.y, 3);
            Assert.Equal(0.3f, flight.rect.width, 3);
            Assert.True(sky.GetFloat("_Rotation") < 164);
            Run(3);
            Assert.True(Stands(11, 12, 1));
            Assert.False(BattleControl.GetInstance().isFighting);
            Assert.Equal("06", clock.Find("Timer/Secnd").GetComponent<UILabel>().text);

            // The countdown runs out: Lua hears it and grows the view; the missile explodes.
            RunUntil("timerEnd", 7.5f);
            Assert.Equal("00", clock.Find("Timer/Secnd").GetComponent<UILabel>().text);
            RunUntil("tankEnter", 4.5f);
            Assert.Equal("refresh1,next1,refresh1,next1,refresh1,timerEnd,next4,refresh4,tankEnter", Heard());
            Assert.Equal(0f, flight.rect.y, 3);
            Assert.Equal(1f, flight.rect.width, 3);
            Assert.False(clock.gameObject.activeSelf);
            Assert.Null(GameObject.Find("StoryHeDan(Clone)"));
            Assert.True(BattleControl.GetInstance().isFighting);
        }
        finally
        {
            End();
        }
    }

    // The helpers that run in a fight, over frames: the flyby plane, the track marks, the spiral
    // mover and the camera orbit.
    [Fact]
    public void PlaneTracksSpiralMoverAndCameraOrbitDoWhatTheyDoOverFrames()
    {
        GameObject audio = Object.Instantiate(Resources.Load<GameObject>("BattlePrefab/AudioManager"));
        GameObject game = new GameObject("Game");
        new GameObject("Track").transform.parent = game.transform;
        GameObject plane = new GameObject("Plane");
        GameObject tank = new GameObject("Tank");
        GameObject shell = new GameObject("Shell");
        GameObject cam = new GameObject("Camera");
        GameObject follow = new GameObject("Follow");
        try
        {
            // The plane flies 4 s from 80 units before the point and 50 up, along its way, with
            // the shadow decal of its type; then it is parked where it stood and put away.
            plane.transform.position = new Vector3(5, 0, 0);
            new GameObject("BlobShadowProjector").transform.parent = plane.transform;
            plane.transform.Find("BlobShadowProjector").gameObject.AddComponent<Projector>();
            PlaneFly fly = plane.AddComponent<PlaneFly>();
            fly.mats = new[] { Resources.Load<Material>("Material/b2"), Resources.Load<Material>("Material/f22") };
            fly.start(new Vector3(0, 0, 10), Vector3.forward, Vector3.right, 20, PlaneFly.Type.f22);
            fly.playFlySound();
            Assert.Equal(new Vector3(0, 50, -70), plane.transform.position);
            Assert.Equal("f22", plane.transform.Find("BlobShadowProjector").GetComponent<Projector>().material.name);
            Assert.True(plane.GetComponent<AudioSource>().isPlaying);

            // The tank drives 8 units in 1 s, laying a 0.8-unit quad of track per 0.8 units.
            TankTrail trail = tank.AddComponent<TankTrail>();
            trail.trackId = 111;
            Time.RunFrame(Frame);
            for (int i = 0; i < 20; i++)
            {
                tank.transform.position += new Vector3(0, 0, 0.4f);
                Time.RunFrame(Frame);
            }
            Mesh track = GameObject.Find("Game/Track/Track111").GetComponent<MeshFilter>().mesh;
            Assert.InRange(track.triangles.Length / 6, 9, 10);
            for (int i = 0; i < track.triangles.Length; i++)
            {
                Vector3 v = track.vertices[track.triangles[i]];
                Assert.InRange(v.x, -0.41f, 0.41f);
                Assert.InRange(v.z, -0.01f, 8.81f);
            }
            Assert.Equal(Vector3.up * 50 + new Vector3(0, 0, -70 + 21 * 20 * Frame), plane.transform.position, new Vector3Comparer());

            // The shell flies 30 units at 15 a second: 2 s, then it calls back and parks at its end.
            SpiralMove spiral = shell.AddComponent<SpiralMove>();
            spiral.isAutoRemove = false;
            int arrived = 0;
            spiral.setParam(null, s => arrived++, 15, 30, Vector3.right);

            for (int i = 0; i < 39; i++)
            {
                Time.RunFrame(Frame);
            }
            Assert.Equal(0, arrived);
            Assert.Equal(new Vector3(15 * 39 * Frame, 0, 0), shell.transform.position, new Vector3Comparer());
            Time.RunFrame(Frame);
            Time.RunFrame(Frame);
            Assert.Equal(1, arrived);
            Assert.False(spiral.enabled);
            Assert.Equal(new Vector3(30, 0, 0), shell.transform.position);

            // With no pointer, the orbit camera stays where it is; enabled again, it takes its
            // orbit base from where it is then, not from where its last orbit began.
            cam.transform.position = new Vector3(0, 10, -10);
            cam.transform.rotation = Quaternion.Euler(45, 0, 0);
            RotateCamera rotate = cam.AddComponent<RotateCamera>();
            rotate.followTarget = follow.transform;
            follow.transform.position = new Vector3(0, 20, -20);
            follow.transform.rotation = Quaternion.Euler(45, 0, 0);
            Time.RunFrame(Frame);
            rotate.switchCameraState();
            cam.transform.position = follow.transform.position;
            cam.transform.rotation = follow.transform.rotation;
            rotate.setEnable(true);
            Time.RunFrame(Frame);
            Assert.Equal(new Vector3(0, 20, -20), cam.transform.position);
            rotate.switchCameraState();
            rotate.switchCameraState();
            Vector3 orbit = Quaternion.Euler(0, 45, 0) * new Vector3(0, 0, -20);
            Assert.Equal(new Vector3(orbit.x, 20 - 24, orbit.z), cam.transform.position, new Vector3Comparer());

            // 7 s on, the plane is back and put away, and the track, 5 s old, has gone.
            for (int i = 0; i < 76; i++)
            {
                Time.RunFrame(Frame);
            }
            Assert.False(plane.activeSelf);
            Assert.Equal(new Vector3(5, 0, 0), plane.transform.position);
            Assert.Empty(track.triangles);
        }
        finally
        {
            foreach (GameObject go in new[] { audio, game, plane, tank, shell, cam, follow })
            {
                Object.DestroyImmediate(go);
            }
        }
    }

    private class Vector3Comparer : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b)
        {
            return Vector3.Distance(a, b) < 1e-3f;
        }

        public int GetHashCode(Vector3 v)
        {
            return 0;
        }
    }
}
