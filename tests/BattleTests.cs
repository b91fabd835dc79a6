/*
 * Each test builds the battle scene by hand, starts a LuaScriptMgr with GameLua and then the
 * test's own chunk, and drives the battle by running fixed 0.05 s frames. It reads units from
 * BattleControl and reads what Lua was told from the heard list. Attack steps are queued in Lua by
 * step{}. fm:nextRound leads to csNextRound, which fires the first queued step, and each finished
 * step leads to csNextOnce, which fires the next one, so the count of nextOnce equals the number
 * of steps played. End unloads the scene, puts back the static speed scales and destroys Lua, so
 * that every test can begin again from Start.
 */
using System;
using System.Collections.Generic;
using Battle;
using LuaInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Xunit;
using Object = UnityEngine.Object;

// A PvE battle played as the game plays it: a Lua script does the game's part through the wraps
// (it defines the cs* callbacks and writes the units and attack steps with SWriter), over frames
// of the engine stand-in.
public class BattleTests
{
    /// <summary>
    /// Game time per frame. RunUntil adds it up, so a limit of 20 s means at most 400 frames.
    /// </summary>
    private const float Frame = 0.05f;

    // The game's Lua part of a battle.
    private const string GameLua = @"
        fm = Battle.FightModule.GetInstance()
        heard, queue, datas = {}, {}, {}
        effectKeys = { 100, 101, 102, 1021, 103, 104, 105, 201, 202, 203, 204, 205, 301, 302, 3021,
            3022, 303, 304, 305, 401, 4011, 4012, 4013, 402, 403, 404, 405, 406, 501, 502, 503 }
        function hear(s) heard[#heard + 1] = s end
        function count(s) local n = 0 for _, h in ipairs(heard) do if h == s then n = n + 1 end end return n end
        function csLoadSkillLoad(pool)
            hear('skillLoad')
            for _, k in ipairs({ 21, 23, 1001, 1002 }) do pool:loadPrefab('UIPrefab/Battle/Lod' .. k, k) end
        end
        function csLoadSkillEffect(pool)
            hear('skillEffect')
            for _, k in ipairs(effectKeys) do pool:loadPrefab('Effect/Battle/FitSkill/Skill' .. k, k, 1) end
        end
        function csStoryRefresh(n) hear('storyRefresh' .. n) return false end
        function csOnTankEnter(n) hear('tankEnter') end
        function csBeginFight() hear('beginFight') end
        function csNextRound() hear('nextRound') playNext() end
        function csNextOnce() hear('nextOnce') playNext() end
        function playNext()
            local step = table.remove(queue, 1)
            if step then fm:fire(step) end
        end
        function getUnitDataById(id) return datas[id] end

        -- A unit as the server sends it (the layout of Battle.UnitData.parseData).
        function unitData(id, type, model, hp, opt)
            opt = opt or {}
            local d = Battle.UnitData.create()
            local w = d:getWriter()
            w:WriteInt(id) w:WriteInt(type) w:WriteBool(opt.pet or false) w:WriteBool(opt.player or false)
            w:WriteLong(hp) w:WriteLong(opt.hp or hp) w:WriteInt(0) w:WriteInt(opt.anger or 0)
            w:WriteString('Unit/Prefab/' .. model)
            for i = 1, 4 do w:WriteString('') end
            w:WriteString(model .. id)
            for i = 1, 6 do w:WriteInt(0) end
            w:WriteIntArray({ 100, 150 })
            w:WriteBool(false) w:WriteBool(opt.ver or false)
            for i = 1, 4 do w:WriteInt(0) end
            d:parseData()
            datas[id] = d
            return d
        end

        -- One attack step (the layout of Battle.OnceData.parseData), queued for playNext.
        -- s = { attack, skill, super, effectType, assist, hp, anger, alive, hits = { { id, value,
        -- hp, anger, effect, crit, dodge } }, others = { { id, effect, hp } } }
        function step(s)
            local o = Battle.OnceData.create()
            local w = o:getWriter()
            w:WriteInt(0) w:WriteInt(0)
            w:WriteByte(s.attack) w:WriteByte(s.assist or 0) w:WriteByte(0)
            w:WriteInt(1) w:WriteLong(s.skill or 0) w:WriteInt(0) w:WriteByte(0)
            w:WriteInt(s.super or 0) w:WriteInt(s.effectType or 0)
            w:WriteByte(0) w:WriteByte(0)
            w:WriteLong(s.hp or 1000) w:WriteByte(0)
            w:WriteByte(#s.hits)
            for _, h in ipairs(s.hits) do
                w:WriteByte(h[1]) w:WriteByte(h[5] or 1) w:WriteInt(h[2]) w:WriteLong(h[3]) w:WriteInt(h[4] or 0)
                w:WriteByte(h[6] and 1 or 0) w:WriteByte(h[7] and 1 or 0) w:WriteInt(0) w:WriteInt(0)
                w:WriteByte(0)
            end
            w:WriteByte(#(s.others or {}))
            for _, h in ipairs(s.others or {}) do
                w:WriteByte(h[1]) w:WriteByte(h[2]) w:WriteInt(0) w:WriteLong(h[3]) w:WriteInt(0)
                w:WriteByte(0) w:WriteByte(0) w:WriteByte(0)
            end
            w:WriteLong(s.hp or 1000) w:WriteByte(s.anger or 0) w:WriteByte(s.alive == false and 0 or 1)
            w:WriteInt(0) w:WriteInt(0)
            o:parseData()
            queue[#queue + 1] = o
        end

        function begin(units)
            fm:onBattleBegin(1, 1)
            fm:onPrepareFirstFight(1)
            for _, u in ipairs(units) do fm:loadUnit(unitData(u[1], u[2], u[3], u[4], u[5])) end
            fm:onUnitsLoadFinish(1)
        end

        roster = {
            { 11, 1, 'Tank', 1000, { player = true } }, { 12, 4, 'ArmoredCar', 1000 },
            { 13, 2, 'Artillery', 1000, { ver = true } }, { 14, 3, 'RockCar', 1000 },
            { 17, 5, 'Copter', 1000, { pet = true } },
            { 1, 6, 'BigCannon', 1000 }, { 2, 7, 'Bunker', 1000 }, { 3, 8, 'Fantan', 1000 },
            { 4, 0, 'Tank', 1000 }, { 5, 2, 'Artillery', 1000 } }";

    /// <summary>
    /// Made in Start and destroyed in End, once per test.
    /// </summary>
    private LuaScriptMgr lua;

    // What the battle scene holds, as loading it would: UIRoot2D with its Camera, and the pathway:
    // per fight the Attack and Defense block positions and, for every unit id, a circuit ending
    // where it stands (a loop, so that the route turns no more than a right angle).
    private static void MakeBattleScene()
    {
        // The UI root comes first: one object named UIRoot2D with a child Camera that also carries
        // the AudioListener.
        GameObject root = new GameObject("UIRoot2D");
        root.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = root.transform;
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<AudioListener>();

        // Fight f's Attack block sits at z = (f − 1) × 100 and its Defense block 40 further on.
        // Unit 10 + i stands by the Attack block and unit i by the Defense block, each offset (i −
        // 4) × 8 along x. For example, in fight 2 unit 13 (i = 3) stands at (−8, 0, 100).
        Transform pathway = new GameObject("pathway").transform;
        for (int fight = 1; fight <= 2; fight++)
        {
            Transform f = new GameObject(fight.ToString()).transform;
            f.parent = pathway;
            Vector3 attack = new Vector3(0, 0, (fight - 1) * 100);
            Vector3 defense = attack + new Vector3(0, 0, 40);
            Point(f, "Attack", attack);
            Point(f, "Defense", defense);
            for (int i = 1; i <= 7; i++)
            {
                Path(f, (10 + i).ToString(), attack + new Vector3((i - 4) * 8, 0, 0), Vector3.forward);
                // Defenders face back along −z, toward the attackers at lower z.
                Path(f, i.ToString(), defense + new Vector3((i - 4) * 8, 0, 0), -Vector3.forward);
            }
        }
    }

    /// <summary>
    /// Returns the new child so that Path can also use it as a waypoint.
    /// </summary>
    internal static Transform Point(Transform parent, string name, Vector3 position)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.position = position;
        return t;
    }

    internal static void Path(Transform parent, string name, Vector3 stand, Vector3 dir)
    {
        WaypointCircuit circuit = new GameObject(name).AddComponent<WaypointCircuit>();
        circuit.transform.parent = parent;
        // Cross(forward, up) is (−1, 0, 0), so side is 6 toward −x for attackers. For −forward it
        // is (1, 0, 0), so side is 6 toward +x for defenders.
        Vector3 side = Vector3.Cross(dir, Vector3.up) * 6;
        // The loop runs from beside the stand, 16 back along −dir, across to directly behind the
        // stand, and then forward onto it, so the last leg arrives along dir. Each turn, including
        // the one from the stand back to waypoint 0, is a right angle.
        circuit.Waypoints = new[]
        {
            Point(circuit.transform, "0", stand + side), Point(circuit.transform, "1", stand + side - dir * 16),
            Point(circuit.transform, "2", stand - dir * 16), Point(circuit.transform, "3", stand),
        };
    }

    private void Start(string script)
    {
        // The scene comes first so it exists when the script's begin loads units. GameLua then
        // defines the globals and callbacks that the script uses.
        MakeBattleScene();
        lua = new LuaScriptMgr();
        lua.Start();
        lua.DoString(GameLua);
        lua.DoString(script);
    }

    private void End()
    {
        // These scales are static and switchPlaySpeed changes them, so they are set here before
        // the next test runs.
        Unit.nextOnceTimeScale = 0.1f;
        Unit.fightMoveSpeedScale = 1f;
        Unit.bombFlySpeedScale = 1f;
        // Loading Empty takes effect on the next frame, so one frame runs before Lua is destroyed.
        SceneManager.LoadScene("Empty");
        Time.RunFrame(Frame);
        lua.Destroy();
    }

    private object Lua(string chunk)
    {
        // Returns only the first value; Lua numbers arrive as double.
        return lua.DoString("return " + chunk)[0];
    }

    private int Heard(string what)
    {
        // count in GameLua returns how many entries of heard equal the given string.
        return Convert.ToInt32(Lua("count('" + what + "')"));
    }

    // Runs frames until done, for at most the given seconds; calls each frame, if given.
    private static void RunUntil(Func<bool> done, float seconds, Action each = null)
    {
        // done is checked before every frame, so no frame runs when it already holds. t counts
        // game seconds, and the assertion fails once t reaches the limit. each runs after every
        // frame.
        for (float t = 0; !done(); t += Frame)
        {
            Assert.True(t < seconds, "still waiting after " + seconds + " s");
            Time.RunFrame(Frame);
            if (each != null) each();
        }
    }

    private static Unit U(int id)
    {
        // Returns null once the id is gone, as after a dead unit is cleared for the next fight.
        return BattleControl.GetInstance().getUnitById(id);
    }

    // The numbers on screen, as "type:text", recorded while frames run.
    private static void SeeNumbers(HashSet<string> seen)
    {
        foreach (NodeFightDamageNum n in UIPool.getInstance().gameObject.GetComponentsInChildren<NodeFightDamageNum>())
        {
            // Clones carry the prefab name plus (Clone). Removing that suffix gives the number
            // type, as in Crit:AB -300. The set keeps each entry once, however many frames show
            // it.
            seen.Add(n.name.Replace("(Clone)", "") + ":" + n._text);
        }
    }

    [Fact]
    public void UnitsOfEveryTypeLoadAndDriveInThenLuaHearsTheTanksEnter()
    {
        Start("begin(roster)");
        try
        {
            // The refresh for fight 1 is heard during begin itself, before any frame has run.
            Assert.Equal("storyRefresh1", Lua("heard[1]"));
            // Tank 4 lays its tracks as it drives; they can be cleared before the first quad.
            U(4).addTankTrack();
            Time.RunFrame(Frame);
            U(4)._transform.Find("TrackLeft").GetComponent<TankTrail>().Clear();
            RunUntil(() => Heard("tankEnter") == 1, 20);
            // Even after the Clear, the trail built its mesh while the tank drove in.
            Assert.True(GameObject.Find("Game/Track/Track41").GetComponent<MeshFilter>().mesh.vertexCount > 0);

            // The four callbacks in order: both load callbacks come after the story refresh and
            // before tankEnter.
            Assert.Equal(new object[] { "storyRefresh1", "skillLoad", "skillEffect", "tankEnter" },
                lua.DoString("return table.unpack(heard)"));
            Assert.IsType<Tank>(U(11));
            Assert.IsType<ArmoredCar>(U(12));
            Assert.IsType<Artillery>(U(13));
            Assert.IsType<RockCar>(U(14));
            Assert.IsType<Copter>(U(17));
            Assert.IsType<BigCannon>(U(1));
            Assert.IsType<Bunker>(U(2));
            Assert.IsType<Fantan>(U(3));
            Assert.IsType<Tank>(U(4));
            Assert.True(BattleControl.GetInstance().isFighting);
            // Ids above 10 stand by the Attack block, so those units are the attackers.
            foreach (int id in new[] { 11, 12, 13, 14, 1, 2, 3, 4, 5 })
            {
                Unit unit = U(id);
                Assert.Equal(Unit.UnitState.stand, unit.state);
                Assert.True(Vector3.Distance(unit.standPosition, unit._transform.position) < 5, id + " stands off its place");
                Assert.True(unit._scriptHPBar.gameObject.activeSelf);
                Assert.Equal(1000, unit.heath);
                Assert.Equal(id > 10, unit.isAttack);
            }
            Assert.Equal("Unit/Prefab/Tank", U(4)._unitData.prefabModel);
            Assert.Equal(new[] { 100, 150 }, U(4)._unitData.dmg_factor);
            // The player's unit came in, so the camera looks at the first fight from behind the
            // attackers.
            Transform cam = BattleControl.GetInstance().mainCamera.transform;
            Assert.True(cam.position.z < 0 && cam.position.y > 0);
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void OneAttackStepOfEveryUnitTypeChangesHpAndAngerAsTheRecordSays()
    {
        // Each hit is { id, value, hp, anger, effect, crit, dodge }, and the hp given becomes the
        // target's hp. For example, unit 1 goes from 1000 to 900 after 11's hit and to 800 after
        // 14's, then as an attacker its own hp = 800 and anger = 70 set it again. Effect 2 shows
        // as a heal number.
        Start(@"begin(roster)
            step{ attack = 11, hits = { { 1, 100, 900, 10 }, { 3, 300, 700, 20, 1, true } } }
            step{ attack = 12, hits = { { 4, 1000, 0, 30 } } }
            step{ attack = 13, hits = { { 2, 0, 1000, 40, 1, false, true } } }
            step{ attack = 14, hits = { { 1, 100, 800, 50 }, { 5, 100, 900, 50 } } }
            step{ attack = 17, hits = { { 3, 100, 600, 60 }, { 11, 50, 1000, 0, 2 } } }
            step{ attack = 1, hp = 800, anger = 70, hits = { { 11, 50, 950, 10 }, { 12, 50, 950, 10 } } }
            step{ attack = 2, hits = { { 13, 50, 950, 10 } } }
            step{ attack = 3, hp = 600, hits = { { 14, 50, 950, 10 } } }
            step{ attack = 5, hp = 900, hits = { { 14, 50, 900, 10 } } }
            step{ attack = 12, hits = { { 11, 30, 980, 0, 2, true }, { 12, 30, 980, 0, 2 } } }");
        HashSet<string> seen = new HashSet<string>();
        try
        {
            RunUntil(() => Heard("tankEnter") == 1, 20);
            lua.DoString("fm:beginFight() fm:nextRound()");
            // Ten steps are queued. Numbers are gathered after every frame while the steps play.
            RunUntil(() => Heard("nextOnce") == 10, 120, () => SeeNumbers(seen));

            // Unit 3 reaches 700 after the crit, then 600 after 17's hit, and 600 again as an
            // attacker. Unit 4 takes 1000 down to 0 and dies, while unit 2's dodged hit leaves it
            // at 1000.
            Assert.Equal(800, U(1).heath);
            Assert.Equal(70, U(1).anger);
            Assert.Equal(1000, U(2).heath);
            Assert.Equal(600, U(3).heath);
            Assert.Equal(900, U(5).heath);
            // Unit 11 is healed to 1000 by 17, hit to 950 by unit 1, and then the crit heal of 30
            // sets it to 980.
            Assert.Equal(980, U(11).heath);
            Assert.Equal(950, U(13).heath);
            Assert.Equal(900, U(14).heath);
            Assert.Equal(10, U(14).anger);
            Assert.Equal(0, U(4).heath);
            Assert.False(U(4).isAlive);
            Assert.False(U(4)._scriptHPBar.gameObject.activeSelf);
            Assert.True(U(1).isAlive);
            // A normal hit, a crit, a dodge, a heal and a crit heal, each as the code shows it.
            Assert.Contains("Damage:-100", seen);
            Assert.Contains("Crit:AB -300", seen);
            Assert.Contains("Health:EF", seen);
            Assert.Contains("Health:+50", seen);
            Assert.Contains("Health:CD+30", seen);
            // Total is 11's two hits added together: 100 + 300 = 400.
            Assert.Contains("Total:400", seen);

            // An effect of type 18 on another unit revives it with the data Lua gives for its id.
            lua.DoString("step{ attack = 11, hits = {}, others = { { 4, 18, 500 } } } playNext()");
            // Waits for the eleventh step and the revived hp together.
            RunUntil(() => Heard("nextOnce") == 11 && U(4).heath == 500, 10);
            Assert.True(U(4).isAlive);
            Assert.True(U(4)._scriptHPBar.gameObject.activeSelf);
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void EverySuperSkillTypeHitsItsTargetsAndHandsTheStepBack()
    {
        // There are 22 types. The Lua loop gives step i the target hp 1000 − 10 × i, so the last
        // step leaves 1000 − 220 = 780.
        int[] types = { 100, 101, 102, 103, 104, 105, 201, 202, 203, 204, 205, 301, 302, 303, 304, 305, 401, 402, 403, 404, 405, 406 };
        Start(@"begin(roster)
            for i, t in ipairs({ " + string.Join(", ", types) + @" }) do
                step{ attack = 11, assist = 12, super = t, effectType = 1, hits = { { 1, 10, 1000 - 10 * i } } }
            end");
        try
        {
            RunUntil(() => Heard("tankEnter") == 1, 20);
            lua.DoString("fm:nextRound()");
            // When a skill hands the step back, the player may turn the camera again.
            RotateCamera rotate = BattleControl.GetInstance().mainCamera.GetComponent<RotateCamera>();
            List<int> rotateLeftOff = new List<int>();
            int steps = 0;
            // steps holds the count of steps finished before this frame, so types[steps] is the
            // type of the step that has just finished. It is recorded if the camera's rotation is
            // still off at that point.
            RunUntil(() => steps == types.Length, 240, () =>
            {
                int n = Heard("nextOnce");
                if (n > steps && !rotate.enabled) rotateLeftOff.Add(types[steps]);
                steps = n;
            });

            Assert.Equal(1000 - 10 * types.Length, U(1).heath);
            Assert.Empty(rotateLeftOff);
        }
        finally
        {
            End();
        }
    }

    // The one active effect of the pool of that name.
    private static Transform Effect(string name)
    {
        // Pool clones are children of the pool's object. This returns the first active one whose
        // name matches exactly, or null.
        Transform pool = SkillEffectPool.getInstance().transform;
        for (int i = 0; i < pool.childCount; i++)
        {
            if (pool.GetChild(i).name == name && pool.GetChild(i).gameObject.activeSelf) return pool.GetChild(i);
        }
        return null;
    }

    [Fact]
    public void TheClusterBombsShellIsFollowedByTheCameraAndItsBurstIsHeardOnEveryTarget()
    {
        Start(@"begin(roster)
            step{ attack = 11, assist = 12, super = 401, effectType = 1, hits = { { 1, 10, 990 }, { 2, 10, 990 } } }");
        try
        {
            RunUntil(() => Heard("tankEnter") == 1, 20);
            lua.DoString("fm:nextRound()");
            Transform cam = BattleControl.GetInstance().mainCamera.transform;
            // 180 is the largest possible angle between two rotations, so any frame that is
            // measured lowers it.
            float nearest = 180;
            RunUntil(() => Heard("nextOnce") == 1, 30, () =>
            {
                Transform shell = Effect("Skill401(Clone)");
                // Measured only on frames where the shell is out and the camera has a
                // FollowTarget.
                if (shell != null && cam.GetComponent<FollowTarget>() != null)
                {
                    Vector3 look = shell.Find("PaoDan/Target").position - cam.position;
                    nearest = Math.Min(nearest, Quaternion.Angle(cam.rotation, Quaternion.LookRotation(look)));
                }
            });

            Assert.True(nearest < 2, "the camera stayed " + nearest + " degrees off the shell");
            // The burst holds two AudioSources, both playing, matching the two targets hit.
            AudioSource[] sounds = Effect("Skill4011(Clone)").gameObject.GetComponentsInChildren<AudioSource>();
            Assert.Equal(2, sounds.Length);
            Assert.All(sounds, s => Assert.True(s.isPlaying));
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void EverySuperSkillStartedWithCallbacksCallsBackEachBombAndItsEnd()
    {
        Start(@"begin(roster)
            step{ attack = 11, hits = { { 1, 10, 990 }, { 2, 10, 990 }, { 3, 10, 990 } } }");
        try
        {
            RunUntil(() => Heard("tankEnter") == 1, 20);
            // Taken out of the queue so that playNext never plays it; it is only handed to each
            // skill's begin.
            OnceData once = (OnceData)Lua("table.remove(queue, 1)");
            List<int> bombs = new List<int>();
            bool ended = false;
            Action<int, Vector3, Vector3> bomb = (index, position, sceneDir) => bombs.Add(index);
            Action end = () => ended = true;
            // Every skill whose begin takes bomb and end callbacks, each in turn on unit 11.
            List<Type> skills = new List<Type>(Array.FindAll(typeof(SuperSkillBase).Assembly.GetTypes(),
                t => t.IsSubclassOf(typeof(SuperSkillBase)) && t.GetMethod("begin")?.GetParameters().Length == 4));
            // Collects the names of skills that never called end, never bombed, or started their
            // bombs at an index other than 0.
            List<string> silent = new List<string>();
            foreach (Type skill in skills)
            {
                bombs.Clear();
                ended = false;
                // Added to unit 11's GameObject; the begin call below then starts it.
                Component script = U(11).gameObject.AddComponent(skill);
                // Each skill declares its own delegate types for the callbacks, and an Action
                // cannot be passed where another delegate type is expected. So the two lambdas are
                // rebuilt as those types from their target and method.
                Type[] callbacks = Array.ConvertAll(skill.GetMethod("begin").GetParameters(), p => p.ParameterType);
                skill.GetMethod("begin").Invoke(script, new object[] { U(11), once,
                    Delegate.CreateDelegate(callbacks[2], bomb.Target, bomb.Method), Delegate.CreateDelegate(callbacks[3], end.Target, end.Method) });
                // The skill removes itself when it ends.
                RunUntil(() => script == null, 20);
                // The wait above ends when Unity's == reports the component destroyed.
                if (!ended || bombs.Count == 0 || bombs[0] != 0) silent.Add(skill.Name);
                // HuangYueYingPaoDan must call bomb six times, with indexes 0 to 5 in order.
                if (skill == typeof(HuangYueYingPaoDan)) Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, bombs);
            }

            // 21 skill types match the four-parameter begin.
            Assert.Equal(21, skills.Count);
            Assert.Empty(silent);
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void RoundsTheNextFightTheFightJumpPlaySpeedsAndCameraSwitch()
    {
        // Only units 11, 12, 1 and 2 load: the first, second, sixth and seventh roster entries.
        Start(@"begin({ roster[1], roster[2], roster[6], roster[7] })");
        try
        {
            RunUntil(() => Heard("tankEnter") == 1, 20);
            // Two nextRound calls are made, yet Lua hears nextRound only once, and beginFight
            // once.
            lua.DoString("fm:beginFight() fm:nextRound() fm:nextRound()");
            Assert.Equal(1, Heard("beginFight"));
            Assert.Equal(1, Heard("nextRound"));

            // Each speed sets all three static scales at once; End sets them again afterwards.
            lua.DoString("fm:switchPlaySpeed(2)");
            Assert.Equal(new[] { 0.5f, 1.5f, 1.4f }, new[] { Unit.nextOnceTimeScale, Unit.fightMoveSpeedScale, Unit.bombFlySpeedScale });
            lua.DoString("fm:switchPlaySpeed(3)");
            Assert.Equal(new[] { 0.1f, 2f, 1.6f }, new[] { Unit.nextOnceTimeScale, Unit.fightMoveSpeedScale, Unit.bombFlySpeedScale });
            lua.DoString("fm:switchPlaySpeed(1)");
            Assert.Equal(new[] { 1f, 1f, 1f }, new[] { Unit.nextOnceTimeScale, Unit.fightMoveSpeedScale, Unit.bombFlySpeedScale });

            Transform cam = BattleControl.GetInstance().mainCamera.transform;
            Vector3 follow = cam.position;
            // The first switch moves cameraState from 1 to 2 and moves the camera. Switching again
            // returns cameraState to 1 and the camera to within 0.01 of the follow view.
            lua.DoString("fm:switchCamera()");
            Assert.Equal(2, cam.GetComponent<RotateCamera>().cameraState);
            Assert.True(Vector3.Distance(follow, cam.position) > 1);
            lua.DoString("fm:switchCamera()");
            Assert.Equal(1, cam.GetComponent<RotateCamera>().cameraState);
            Assert.True(Vector3.Distance(follow, cam.position) < 0.01f);

            // The fight is skipped: its result leaves unit 1 dead; the round ends.
            lua.DoString("fm:onFightJump({ 1 })");
            // The jump's result list names unit 1, and that unit is now dead.
            Assert.False(U(1).isAlive);
            Assert.False(BattleControl.GetInstance().isFighting);
            lua.DoString("fm:onRoundFightingEnd()");

            // The next fight: the dead are gone, a new enemy comes, and all drive to fight 2.
            lua.DoString(@"fm:onPrepareNextFight(2)
                fm:loadUnit(unitData(3, 1, 'Tank', 1000))
                fm:onUnitsLoadFinish(2)");
            // Preparing fight 2 removed the dead unit 1; id 3 is now a new Tank of type 1.
            Assert.Null(U(1));
            RunUntil(() => Heard("tankEnter") == 2, 20);
            // The last entry is the second tankEnter, so the refresh for fight 2 comes just before
            // it.
            Assert.Equal("storyRefresh2", Lua("heard[#heard - 1]"));
            foreach (int id in new[] { 11, 12, 2, 3 })
            {
                Assert.True(Vector3.Distance(U(id).standPosition, U(id)._transform.position) < 5);
                // Fight 2's blocks are at z 100 and 140, so every unit drove forward to them.
                Assert.True(U(id)._transform.position.z > 90);
            }

            // Ending the battle removes the Game object and the pathway that MakeBattleScene
            // built.
            lua.DoString("fm:onBattleEnd() fm:onBattleReview()");
            Assert.Null(GameObject.Find("Game"));
            Assert.Null(GameObject.Find("pathway"));
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void EffectAndNumberPoolsServeWhatLuaLoadedFromPooledInstances()
    {
        // No units are loaded: the script only begins the battle, and one frame runs before the
        // pools are used.
        Start("fm:onBattleBegin(1, 1)");
        try
        {
            Time.RunFrame(Frame);
            // Keys 401 and 1001 are among those the load callbacks in GameLua register, while 7
            // and 999 are not, so those two calls give null. r holds a, b, c, none, d, l1, l2, l3,
            // the fourth Lod, the unknown Lod and a battle number.
            object[] r = lua.DoString(@"
                local effects = Battle.SkillEffectPool.getInstance()
                local a, b = effects:getFitSkill(401), effects:getFitSkill(401)
                local c = effects:getFitSkill(401)
                local none = effects:getFitSkill(7)
                effects:destoryBattleEffect(b)
                local d = effects:getFitSkill(401)
                local ui = Battle.UIPool.getInstance()
                local l1, l2 = ui:getLod(1001), ui:getLod(1001)
                local l3 = ui:getLod(1001)
                ui:destoryBattleNumber(l2)
                return a, b, c, none, d, l1, l2, l3, ui:getLod(1001), ui:getLod(999), ui:getBattleNumber(2)");
            Transform a = (Transform)r[0], b = (Transform)r[1], l1 = (Transform)r[5], l2 = (Transform)r[6];
            Assert.NotSame(a, b);
            // At its cap of twice the one preloaded, the pool hands out its oldest instance again.
            Assert.Same(a, r[2]);
            Assert.Null(r[3]);
            // After b is given back, the next request gets b again, and it is active.
            Assert.Same(b, r[4]);
            Assert.True(b.gameObject.activeSelf);
            Assert.Equal("Skill401(Clone)", a.name);
            Assert.Same(SkillEffectPool.getInstance().transform, a.parent);
            Assert.NotSame(l1, l2);
            Assert.Same(l1, r[7]);
            // The Lod pool works the same way: l3 is l1 again, and after l2 is given back the next
            // call returns l2.
            Assert.Same(l2, r[8]);
            Assert.Null(r[9]);
            Assert.Equal("Lod1001(Clone)", l1.name);
            Assert.Same(UIPool.getInstance().transform, l1.parent);
            // The number's type by its value: 2 is crit.
            Assert.Equal("Crit(Clone)", ((Transform)r[10]).name);
            // Battle numbers hang under the same UIPool object as the Lods.
            Assert.Same(l1.parent, ((Transform)r[10]).parent);
        }
        finally
        {
            End();
        }
    }
}
