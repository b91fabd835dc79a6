/*
 * Lua scripts use GameHttp against a local GameHttpServer and against a TCP listener that never
 * answers, and a countdown clock is stepped over frames. Call invokes a global Lua function with
 * string arguments. RunUntilPickup steps frames until the Lua pickup function yields a response,
 * bounded by 20 s of real time. PickupScript defines pickup, and each test appends its own send
 * and read so that pickup returns what that read extracts. GameHttp is a singleton, so each test
 * clears its queued requests and responses in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GameServer;
using LuaInterface;
using Race;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game's Lua talking to its server through GameHttp, and the countdown clock, over frames.
public class HttpTests
{
    /// <summary>
    /// Looks up a global Lua function, pushes every argument as a Lua string and runs it protected.
    /// The top from BeginPCall is passed to PCall, PopValues and EndPCall. A failed PCall fails the
    /// test at the assertion, so callers only see values from a call that ran.
    /// </summary>
    private static object[] Call(LuaScriptMgr lua, string name, params string[] args)
    {
        LuaFunction f = lua.GetLuaFunction(name);
        IntPtr L = f.GetLuaState();
        int top = f.BeginPCall();
        foreach (string a in args)
        {
            LuaScriptMgr.Push(L, a);
        }
        Assert.True(f.PCall(top, args.Length));
        object[] r = f.PopValues(top);
        f.EndPCall(top);
        return r;
    }

    // Runs frames until Lua picks up a response and returns what read(response) gives; the network
    // is real, so real time bounds the wait.
    private static object[] RunUntilPickup(LuaScriptMgr lua)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // Frames advance simulated time 0.02 s each, but the server answers in real time, so the
        // stopwatch bounds the loop instead of a frame count.
        while (watch.Elapsed.TotalSeconds < 20)
        {
            Time.RunFrame(0.02f);
            object[] r = Call(lua, "pickup");
            // pickup returns nil while nothing has arrived. That comes back as a null array or a
            // null first element, and polling continues.
            if (r != null && r[0] != null)
            {
                return r;
            }
        }
        throw new TimeoutException("no response picked up");
    }

    /// <summary>
    /// pickup hands a response to read, which each test defines after this text.
    /// </summary>
    private const string PickupScript = @"
        function pickup()
            local r = Race.GameHttp.GetInstance():pickupResponse()
            if r == nil then return nil end
            return read(r)
        end";

    [Fact]
    public void LuaSendsRequestsThroughGameHttpAndReadsTheAnswersWithSReader()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        GameHttpServer server = new GameHttpServer();
        try
        {
            // send queues a good request through request(). Its body is an int, a string, a zipped
            // string and a char. It also adds a request whose dataLength of 9 exceeds its 2-byte
            // short body. read takes the header fields and then reads the body in the order it was
            // written, or reads only the short when _resultState is non-zero.
            lua.DoString(PickupScript + @"
                function send(domain)
                    local http = Race.GameHttp.GetInstance()
                    http:setUserSid('sid-1')
                    local req = Race.GameHttpRequest.create()
                    req.domain = domain
                    req.action = 'tank/upgrade'
                    req.isRefresh = true
                    req.refreshRequestFlag = 6
                    req:writePostInt(7)
                    req:writePostString('坦克')
                    req:writePostZipString('hello hello hello')
                    req:writePostChar(65)
                    req:request()
                    local bad = Race.GameHttpRequest.create()
                    bad.domain = domain
                    bad.action = 'tank/sell'
                    bad:writePostShort(3)
                    bad.dataLength = 9
                    http:addRequest(bad)
                    return req.messageId, bad.messageId, http:urlRequest(true)
                end
                function read(r)
                    local b = r._binaryValue
                    if r._resultState ~= 0 then
                        return r._isSucceed, r._statusCode, r._messageId, r._resultState, r._stateDesc,
                            r._refreshType, b:ReadShort(), b:CheckSize(1)
                    end
                    return r._isSucceed, r._statusCode, r._messageId, r._resultState, r._stateDesc,
                        r._refreshType, b:ReadInt(), b:ReadString(), b:ReadByteArray(), b:ReadUShort(),
                        b:CheckSize(1), r._serverTime, Race.GameHttp.GetInstance():getServerTime()
                end");
            object[] sent = Call(lua, "send", server.Url);
            // The third value is urlRequest(true) as returned in the same Lua call.
            Assert.Equal(true, sent[2]);

            object[] r = RunUntilPickup(lua);
            // Lua numbers arrive as double. The body reads back 7 and the string in the order they
            // were posted, and refresh type 6 matches refreshRequestFlag.
            Assert.Equal(new object[] { true, 200.0, sent[0], 0.0, "ok", 6.0, 7.0, "坦克" }, r[..8]);
            // The zipped string reads back as a byte array that StringCompress.Decompress turns
            // into the original text.
            Assert.Equal("hello hello hello", Encoding.UTF8.GetString(StringCompress.Decompress((byte[])r[8])));
            // The char 65 reads back as an unsigned short 65. CheckSize(1) is false, so no byte is
            // left after it.
            Assert.Equal(new object[] { 65.0, false }, r[9..11]);
            // The server's clock, kept as a difference: server time runs on from the answer's.
            Assert.InRange((double)r[12] - (double)r[11], 0, 20000);

            // The second pickup yields the malformed request's answer.
            object[] bad = RunUntilPickup(lua);
            // The answer still has status 200, but with state 1 and the length mismatch as its
            // description. Its body holds only the short 3, with nothing after it.
            Assert.Equal(new object[] { true, 200.0, sent[1], 1.0, "dataLength 9 but 2 body bytes", 0.0, 3.0, false }, bad);
        }
        finally
        {
            // Empties the singleton's queues so answers from this test cannot be picked up by the
            // next.
            GameHttp.GetInstance().removeAllRequestResponse();
            server.Dispose();
            lua.Destroy();
        }
    }

    [Fact]
    public void RequestToAServerThatDoesNotAnswerFailsAfterItsTries()
    {
        // Takes connections and never answers; counts them.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        List<TcpClient> taken = new List<TcpClient>();
        // Accepts until Stop in finally makes the blocked accept throw, which ends the loop
        // through the catches below.
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient c = silent.AcceptTcpClient();
                    // The list is shared with the test thread, so every access takes the same
                    // lock.
                    lock (taken) { taken.Add(c); }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        });
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
            // Two tries with a one-second timeout. read also returns urlRequest(false) at the time
            // the failure is picked up.
            lua.DoString(PickupScript + @"
                function send(domain)
                    local req = Race.GameHttpRequest.create()
                    req.domain = domain
                    req.action = 'login'
                    req.tryCount = 2
                    req.timeOut = 1
                    req:writePostString('player')
                    req:request()
                    return req.messageId
                end
                function read(r)
                    return r._isSucceed, r._statusCode, r._messageId, r._stateDesc, r._binaryValue,
                        Race.GameHttp.GetInstance():urlRequest(false)
                end");
            Stopwatch watch = Stopwatch.StartNew();
            object[] sent = Call(lua, "send", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/");
            object[] r = RunUntilPickup(lua);
            // The failure has status 0, no body, and a description naming the one-second timeout.
            Assert.Equal(new object[] { false, 0.0, sent[0], "no answer in 1s", null, false }, r);
            // Two tries of one second each; the client may take both over one connection.
            Assert.InRange(watch.Elapsed.TotalSeconds, 1.9, 20);
            // At least one connection reached the listener, so the request failed for lack of an
            // answer, not for lack of a connection.
            lock (taken) { Assert.NotEmpty(taken); }
        }
        finally
        {
            GameHttp.GetInstance().removeAllRequestResponse();
            silent.Stop();
            // Closes every accepted client under the lock, since the accept thread may still be
            // adding one.
            lock (taken) { taken.ForEach(c => c.Close()); }
            lua.Destroy();
        }
    }

    /// <summary>
    /// Builds a clock with five child labels, for minutes, seconds, hundredths and the two
    /// separator dots. Each dot carries a TweenAlpha that starts disabled, so the tests can see
    /// when the clock turns them on.
    /// </summary>
    private static TimerClock MakeClock(string name)
    {
        GameObject go = new GameObject(name);
        TimerClock clock = go.AddComponent<TimerClock>();
        UILabel[] labels = new UILabel[5];
        for (int i = 0; i < labels.Length; i++)
        {
            GameObject child = new GameObject("lab" + i);
            child.transform.parent = go.transform;
            labels[i] = child.AddComponent<UILabel>();
        }
        labels[3].gameObject.AddComponent<TweenAlpha>().enabled = false;
        labels[4].gameObject.AddComponent<TweenAlpha>().enabled = false;
        clock._labMin = labels[0];
        clock._labSecnd = labels[1];
        clock._labMs = labels[2];
        clock._labDot1 = labels[3];
        clock._labDot2 = labels[4];
        return clock;
    }

    private static string Shown(TimerClock clock)
    {
        // Joins the three number labels as shown, e.g. "00:01:50" for 1.5 s left.
        return clock._labMin.text + ":" + clock._labSecnd.text + ":" + clock._labMs.text;
    }

    [Fact]
    public void TimerClockCountsDownOverFramesAndCallsBackOnceAtTheEnd()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        TimerClock synced = MakeClock("Timer2");
        try
        {
            // The clock of a clone of the guide's prefab, and one on the scene, as Lua finds them.
            TimerClock clock = (TimerClock)lua.DoString(@"
                ended = 0
                Race.PrefabPool.GetInstance():GetPrefabClone('UIPrefab/Guide/TimerClock')
                clock = UnityEngine.GameObject.Find('TimerClock(Clone)/Timer'):GetComponent('TimerClock')
                synced = UnityEngine.GameObject.Find('Timer2'):GetComponent('TimerClock')
                function start()
                    clock.maxSecond = 2
                    clock:restart(function() ended = ended + 1 end)
                end
                function stop() clock:stop() end
                function sync()
                    synced.maxSecond = 70
                    synced:restart(nil)
                    synced:syncClock(clock)
                    return synced:getCurTime()
                end
                function ends() return ended end
                return clock")[0];
            // A frame runs before start, so time already elapsed does not count against the
            // countdown.
            Time.RunFrame(0.1f);
            Call(lua, "start");
            Assert.True(clock._labDot1.GetComponent<TweenAlpha>().enabled);
            Time.RunFrame(0.5f);
            // 2 - 0.5 = 1.5 s left, shown as 00 min, 01 s, 50 hundredths.
            Assert.Equal("00:01:50", Shown(clock));

            // Stopped, the labels keep what they show; a restart counts from maxSecond again.
            Call(lua, "stop");
            // Stopping turns off the dot tweens that start turned on.
            Assert.False(clock._labDot2.GetComponent<TweenAlpha>().enabled);
            Time.RunFrame(0.75f);
            Assert.Equal("00:01:50", Shown(clock));
            Call(lua, "start");
            // Right after syncClock, getCurTime still reports synced's own 70 s as 70000. From the
            // next frame, synced shows what clock shows.
            Assert.Equal(new object[] { 70000.0 }, Call(lua, "sync"));
            Time.RunFrame(0.75f);
            // Restarted at 2 s, then 0.75 s run: 1.25 s left, "00:01:25".
            Assert.Equal("00:01:25", Shown(clock));
            Assert.Equal("00:01:25", Shown(synced));

            // 1.5 s exceeds the 1.25 s left. The clock stops at zero instead of going negative,
            // calls back once, disables itself and turns off its dot tween.
            Time.RunFrame(1.5f);
            Assert.Equal("00:00:00", Shown(clock));
            Assert.Equal(new object[] { 1.0 }, Call(lua, "ends"));
            Assert.False(clock.enabled);
            Assert.False(clock._labDot1.GetComponent<TweenAlpha>().enabled);
            Time.RunFrame(1f);
            // A further frame does not repeat the callback.
            Assert.Equal(new object[] { 1.0 }, Call(lua, "ends"));
            Assert.Equal("00:00:00", Shown(synced));
        }
        finally
        {
            // Removes the prefab clone, the scene clock and the pool the clone came from.
            Object.DestroyImmediate(GameObject.Find("TimerClock(Clone)"));
            Object.DestroyImmediate(synced.gameObject);
            Object.DestroyImmediate(PrefabPool.GetInstance().gameObject);
            lua.Destroy();
        }
    }
}
