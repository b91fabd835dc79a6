using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

// A team PvP fight played as the game plays it: a Lua script does the game's part through the
// wraps (it hands TeamPvp its three callbacks and the fight, as strings or as a TeamFightReport
// written with SWriter), over frames of the engine stand-in.
public class TeamPvpTests
{
    private const float Frame = 0.05f;

    // The game's Lua part of a team fight: every callback is heard as one line.
    private const string GameLua = @"
        heard = {}
        function hear(s) heard[#heard + 1] = s end
        function csLoadSkillLoad(pool) end
        pvp = TeamPvp.getInstance()
        pvp:initPlayerStateChangeCallback(function(site, state)
            hear(('state %d %d'):format(site, state)) end)
        pvp:initPlayerFightInfoChangeCallback(function(side, site, type, value)
            hear(('info %d %d %d %d'):format(side, site, type, value)) end)
        pvp:initFightStateChangeCallback(function(state) hear(('fight %d'):format(state)) end)

        -- players = { { uid, site, side, cardId, hp, prefab } }, rounds = { { siteL, siteR,
        -- damageL, damageR, deadSite, moveSite, firstHandSite } }: the layout of
        -- TeamFightReport.parseData.
        function report(players, rounds)
            local r = TeamFightReport.create()
            local w = r:getWriter()
            w:WriteShort(#players)
            for _, p in ipairs(players) do
                w:WriteLong(p[1]) w:WriteByte(p[2]) w:WriteByte(p[3]) w:WriteInt(p[4]) w:WriteLong(p[5])
                w:WriteString(p[6])
            end
            w:WriteShort(#rounds)
            for _, o in ipairs(rounds) do
                w:WriteByte(o[1]) w:WriteByte(o[2]) w:WriteLong(o[3]) w:WriteLong(o[4])
                w:WriteByte(o[5]) w:WriteByte(o[6]) w:WriteByte(o[7])
            end
            r:parseData()
            return r
        end";

    private LuaScriptMgr lua;
    private Transform scene;

    // What the team PvP scene holds: UIRoot2D, and the TeamPvp object with its inspector values,
    // a camera (with Blur), a node and a ground renderer for each half of the screen.
    private void MakePvpScene()
    {
        new GameObject("UIRoot2D").AddComponent<UIRoot>();
        scene = new GameObject("TeamPvp").transform;
        TeamPvp pvp = scene.gameObject.AddComponent<TeamPvp>();
        pvp.leftCamera = Half("Left", -100, out pvp.leftNode, out pvp.leftRender);
        pvp.rightCamera = Half("Right", 100, out pvp.rightNode, out pvp.rightRender);
    }

    private Camera Half(string name, float x, out Transform node, out Renderer ground)
    {
        Transform half = new GameObject(name).transform;
        half.parent = scene;
        half.position = new Vector3(x, 0, 0);
        node = new GameObject("Node").transform;
        node.parent = half;
        node.localPosition = Vector3.zero;
        GameObject cam = new GameObject("Camera");
        cam.transform.parent = half;
        cam.transform.localPosition = new Vector3(0, 10, -40);
        cam.AddComponent<Blur>().enabled = false;
        GameObject g = new GameObject("Ground");
        g.transform.parent = half;
        ground = g.AddComponent<MeshRenderer>();
        ground.sharedMaterial = new Material(Shader.Find("Ground"));
        return cam.AddComponent<Camera>();
    }

    private void Start(string script)
    {
        MakePvpScene();
        lua = new LuaScriptMgr();
        lua.Start();
        lua.DoString(GameLua);
        lua.DoString(script);
    }

    private void End()
    {
        SceneManager.LoadScene("Empty");
        Time.RunFrame(Frame);
        lua.Destroy();
    }

    // Runs the fight until Lua hears its end, for at most the given seconds, recording the numbers
    // shown as "camera:text".
    private List<string> RunFight(float seconds, HashSet<string> numbers)
    {
        for (float t = 0; Heard().LastOrDefault() != "fight 0"; t += Frame)
        {
            Assert.True(t < seconds, "still fighting after " + seconds + " s");
            Time.RunFrame(Frame);
            GameObject pool = GameObject.Find("UIRoot2D/UIPool");
            foreach (NodeFightDamageNum n in pool.GetComponentsInChildren<NodeFightDamageNum>())
            {
                numbers.Add(n._fightCamera.transform.parent.name + ":" + n._text);
            }
        }
        return Heard();
    }

    private List<string> Heard()
    {
        string all = (string)lua.DoString("return table.concat(heard, '\\n')")[0];
        return all.Length == 0 ? new List<string>() : all.Split('\n').ToList();
    }

    // What Lua heard about one site, in order: its states, and its fight infos (side, site, type,
    // value; types show 1, dismiss 2, refresh 3; states runing 1, dead 2, quit 3).
    private static string[] About(List<string> heard, int site)
    {
        return heard.Where(h => h.StartsWith("state " + site + " ") || h.Split(' ').Length == 5 && h.Split(' ')[2] == site.ToString()).ToArray();
    }

    private TeamUnit UnitAt(string half, int site)
    {
        return scene.Find(half + "/Node/" + site).GetComponent<TeamUnit>();
    }

    [Fact]
    public void AFightFromStringsReportsEachPlayerAsTheRoundsSayAndEnds()
    {
        // Round 1: site 1 dies. Round 2: site 2 comes in, site 11 withdraws. Round 3: site 12
        // comes in and dies.
        Start(@"pvp:loadAllPlayers('1,101,1000,Unit/Prefab/Tank;2,102,500,Unit/Prefab/RockCar;' ..
                '11,201,800,Unit/Prefab/Artillery;12,202,1000,Unit/Prefab/ArmoredCar')
            pvp:loadAllOnces('1,11,300,1000,1,0;2,11,200,100,0,11;2,12,1000,50,12,0')");
        HashSet<string> numbers = new HashSet<string>();
        try
        {
            List<string> heard = RunFight(60, numbers);

            Assert.Equal(new[] { "state 1 1", "info 1 1 1 0", "info 1 1 3 0", "state 1 2", "info 1 1 2 0" }, About(heard, 1));
            Assert.Equal(new[] { "state 2 1", "info 1 2 1 0", "info 1 2 3 400", "info 1 2 3 350" }, About(heard, 2));
            Assert.Equal(new[] { "state 11 1", "info 2 11 1 0", "info 2 11 3 500", "info 2 11 3 300", "state 11 3", "info 2 11 2 0" }, About(heard, 11));
            Assert.Equal(new[] { "state 12 1", "info 2 12 1 0", "info 2 12 3 0", "state 12 2", "info 2 12 2 0" }, About(heard, 12));
            Assert.Equal(1, heard.Count(h => h == "fight 0"));

            Assert.IsType<TeamTank>(UnitAt("Left", 1));
            Assert.IsType<TeamRockCar>(UnitAt("Left", 2));
            Assert.IsType<TeamArtillery>(UnitAt("Right", 11));
            Assert.IsType<TeamArmoredCar>(UnitAt("Right", 12));
            // The dead are hidden and gone; the one that withdrew drove off; the last survivor
            // keeps its hp.
            Assert.False(UnitAt("Left", 1).isAlive);
            Assert.False(UnitAt("Left", 1).model.activeSelf);
            Assert.False(UnitAt("Right", 12).model.activeSelf);
            Assert.True(UnitAt("Right", 11).model.activeSelf);
            Assert.True(UnitAt("Right", 11).transform.localPosition.z > 15);
            Assert.Equal(350, UnitAt("Left", 2).hp);
            Assert.True(UnitAt("Left", 2).isAlive);
            // Each hit is shown through the camera of its unit's half.
            Assert.Contains("Left:-1000", numbers);
            Assert.Contains("Right:-300", numbers);
            Assert.Contains("Right:-1000", numbers);

            // The end turns blur on and lets go of the fight.
            Assert.True(scene.Find("Left/Camera").GetComponent<Blur>().enabled);
            Assert.True(scene.Find("Right/Camera").GetComponent<Blur>().enabled);
            Assert.Null(TeamPvp.getInstance());
            Assert.Null(Battle.UIPool.getInstance());
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void AFightFromAReportWrittenWithSWriterPutsEachSideInItsHalfAndEnds()
    {
        // Round 1 names the right side first: site 11 dies. Round 2: site 12 comes in and dies.
        Start(@"pvp:loadReport(report(
            { { 1001, 1, 1, 101, 600, 'Unit/Prefab/Tank' }, { 1002, 11, 2, 201, 1000, 'Unit/Prefab/ArmoredCar' },
              { 1003, 12, 2, 202, 700, 'Unit/Prefab/Artillery' } },
            { { 11, 1, 400, 1000, 11, 0, 1 }, { 1, 12, 700, 100, 12, 0, 12 } }))");
        HashSet<string> numbers = new HashSet<string>();
        try
        {
            // The player of round 2 waits out of sight.
            Time.RunFrame(Frame);
            Assert.Null(GameObject.Find("Artillery(Clone)"));
            List<string> heard = RunFight(60, numbers);

            Assert.Equal(new[] { "state 1 1", "info 1 1 1 1", "info 1 1 3 200", "info 1 1 3 100" }, About(heard, 1));
            Assert.Equal(new[] { "state 11 1", "info 2 11 1 1", "info 2 11 3 0", "state 11 2", "info 2 11 2 0" }, About(heard, 11));
            Assert.Equal(new[] { "state 12 1", "info 2 12 1 12", "info 2 12 3 0", "state 12 2", "info 2 12 2 0" }, About(heard, 12));
            Assert.Equal("fight 0", heard.Last());

            Assert.IsType<TeamTank>(UnitAt("Left", 1));
            Assert.IsType<TeamArmoredCar>(UnitAt("Right", 11));
            Assert.IsType<TeamArtillery>(UnitAt("Right", 12));
            Assert.False(UnitAt("Right", 11).isAlive);
            Assert.False(UnitAt("Right", 12).model.activeSelf);
            Assert.Equal(100, UnitAt("Left", 1).hp);
            Assert.Contains("Left:-400", numbers);
            Assert.Contains("Right:-700", numbers);
        }
        finally
        {
            End();
        }
    }
}
