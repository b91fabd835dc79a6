/*
 * Drives each SDK channel class from Lua the way the game does and checks two outputs: what the
 * Lua callbacks heard and what the channel classes wrote to the console. The Channel fixture sets
 * the account environment variables, captures Console.Out, and starts a Lua state with recording
 * callbacks and a payment record builder; Of<T> then installs the channel component as
 * SdkBase.instance. Dispose undoes all of it, so each test wraps a Channel in using. Device calls
 * a method by name on the channel's components, and Frames steps the clock so that answers posted
 * for later arrive.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// A channel as the Launcher sets it up: its component on "__sdk", made SdkBase.instance, and a Lua
// state whose callbacks write what they hear into the global list "heard". The SDK stand-ins log
// to standard output, which is caught here.
sealed class Channel : IDisposable
{
    /// <summary>
    /// The object is named "__sdk", and Device looks only at its components.
    /// </summary>
    public readonly GameObject sdk = new GameObject("__sdk");
    public LuaScriptMgr lua;
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The real console is saved so Dispose can put it back.
    /// </summary>
    private readonly TextWriter stdout = Console.Out;

    public static Channel Of<T>(string account) where T : SdkBase
    {
        // The constructor runs first, so the Lua state exists before instance is set. The global
        // sdk is bound only after instance is assigned; otherwise it would be nil.
        Channel c = new Channel(account);
        SdkBase.instance = c.sdk.AddComponent<T>();
        c.Run("sdk = SdkBase.instance");
        return c;
    }

    // SDK_ACCOUNT names the account a sign-in signs in, SDK_TOKEN its token.
    public Channel(string account)
    {
        // A null account clears both variables, so a sign-in has no account to sign in; with an
        // account, the token is always "tok".
        Environment.SetEnvironmentVariable("SDK_ACCOUNT", account);
        Environment.SetEnvironmentVariable("SDK_TOKEN", account == null ? null : "tok");
        // DontDestroyOnLoad keeps the object through scene loads, and Dispose destroys it
        // explicitly.
        Object.DontDestroyOnLoad(sdk);
        // Output is redirected before Lua starts, so anything written during start-up is captured
        // as well.
        Console.SetOut(log);
        lua = new LuaScriptMgr();
        lua.Start();
        // cb records "a|b" as one entry, and heard is later joined with ';'. So a sign-in heard as
        // "|ann;tok" is cb called with an empty first argument and "ann;tok" as the second.
        // payRecord writes the fields in TankPayInfo order: uid 42, name, level 7, zone 3, zone
        // name, price 600, goods name and description, order id, notify address, sign, account id,
        // pay type 1 and pay code.
        Run(@"heard = {}
            function cb(a, b) heard[#heard + 1] = a .. '|' .. b end
            function said(a) heard[#heard + 1] = a end
            function out() heard[#heard + 1] = 'out' end
            function payRecord()
                local w = Renvonor.SWriter.Create()
                w:WriteLong(42) w:WriteString('Ann') w:WriteInt(7) w:WriteInt(3) w:WriteString('S3')
                w:WriteInt(600) w:WriteString('Gems') w:WriteString('60 gems') w:WriteString('order-1')
                w:WriteString('notify') w:WriteString('sign') w:WriteString('uc-1') w:WriteInt(1)
                w:WriteString('gems60')
                return w
            end");
    }

    public object Run(string chunk)
    {
        object[] r = lua.DoString(chunk);
        // A chunk that returns nothing gives null.
        return r == null || r.Length == 0 ? null : r[0];
    }

    /// <summary>
    /// An empty string means nothing was heard.
    /// </summary>
    public string Heard { get { return (string)Run("return table.concat(heard, ';')"); } }

    public string Log { get { return log.ToString(); } }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++) Time.RunFrame(0.02f);
    }

    // The device's part: a native message to a method of the components on "__sdk".
    public void Device(string method, string arg)
    {
        // GetComponentsInChildren includes "__sdk" itself. Every component with a method of that
        // name is called, public or not, not only the first one found.
        foreach (MonoBehaviour mb in sdk.GetComponentsInChildren<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) continue;
            try
            {
                m.Invoke(mb, new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // The reflection wrapper is removed so the test sees the exception the method
                // actually threw.
                throw e.InnerException;
            }
        }
    }

    public void Dispose()
    {
        Object.DestroyImmediate(sdk);
        SdkBase.instance = null;
        lua.Destroy();
        // Signing the Facebook library out keeps one test's login from carrying into the next.
        Facebook.Unity.FB.LogOut();
        Console.SetOut(stdout);
        Environment.SetEnvironmentVariable("SDK_ACCOUNT", null);
        Environment.SetEnvironmentVariable("SDK_TOKEN", null);
    }
}

public class SdkTests
{
    /// <summary>
    /// This is the role line the Quick channel logs for a record with creation time 1500000000; a
    /// pay record has no creation time and logs 0 in that place.
    /// </summary>
    private const string Role = "role gameRoleID=42 gameRoleName=Ann gameRoleLevel=7 roleCreateTime=1500000000 serverID=3 serverName=S3";

    [Fact]
    public void FacebookChannelsSignInTheSetAccountAndTheirSignOutIsSilent()
    {
        foreach (Func<string, Channel> of in new Func<string, Channel>[] { Channel.Of<SdkForApple>, Channel.Of<SDKForGooglePlay>, Channel.Of<SDKForOffical> })
        {
            using (Channel c = of("ann"))
            {
                c.Run("sdk:ShowLoginView(cb, out) sdk:loginOut(cb)");
                // There is one entry, from cb with an empty first argument and "ann;tok"; loginOut
                // adds nothing.
                Assert.Equal("|ann;tok", c.Heard);
            }
        }
    }

    [Fact]
    public void FacebookSignInWithNoAccountEndsCancelledAndLuaHearsNothing()
    {
        using (Channel c = Channel.Of<SDKForGooglePlay>(null))
        {
            c.Run("sdk:ShowLoginView(cb, out)");
            // Without an account, the login request is still logged with its read permissions, but
            // no callback runs.
            Assert.Contains("FB.LogInWithReadPermissions public_profile,user_friends", c.Log);
            Assert.Equal("", c.Heard);
        }
    }

    [Fact]
    public void QuickSignsInOnTheSdkAnswerAndReportsSignOutToTheSecondCallback()
    {
        using (Channel c = Channel.Of<SdkForQuick>("ann"))
        {
            c.sdk.AddComponent<QuickSdkHandle>();
            // One frame lets the QuickSdkHandle start before login is requested.
            c.Frames(1);
            c.Run("sdk:ShowLoginView(cb, out)");
            // The Quick answer arrives on the next frame, not during the call.
            Assert.Equal("", c.Heard);
            c.Frames(1);
            // cb gets the account as its first argument and "ann;tok;0" as its second.
            Assert.Equal("ann|ann;tok;0", c.Heard);
            c.Run("sdk:loginOut(cb)");
            c.Frames(1);
            // Sign-out reaches Lua through out, the second callback given at login, one frame
            // after loginOut.
            Assert.Equal("ann|ann;tok;0;out", c.Heard);
        }
    }

    [Fact]
    public void QuickSignInWithNoAccountFailsAndIsRetriedEveryFrame()
    {
        using (Channel c = Channel.Of<SdkForQuick>(null))
        {
            c.sdk.AddComponent<QuickSdkHandle>();
            c.Frames(1);
            c.Run("sdk:ShowLoginView(cb, out)");
            c.Frames(3);
            // Splitting on "QuickSDK.login" and subtracting one counts the occurrences: four login
            // attempts over the call and three frames.
            Assert.Equal(4, c.Log.Split("QuickSDK.login").Length - 1);
            Assert.Contains("QuickSdk 账号登录失败: cancelled", c.Log);
            Assert.Equal("", c.Heard);
        }
    }

    [Fact]
    public void AlyNewSetsUpAndSignsInThroughTheActivityAndLuaHearsTheDevicesLogin()
    {
        using (Channel c = Channel.Of<SDKForAlyNew>("ann"))
        {
            c.Run("sdk:ShowLoginView(cb, out)");
            Assert.Equal("", c.Heard);
            // The system version reads 0 here, under 24, so a login success shows the floating view.
            c.Device("callBack", "{\"retCode\":\"loginsuccess\",\"retMessage\":\"\",\"userid\":\"42\",\"token\":\"abc\"}");
            Assert.Equal("42|42;abc", c.Heard);
            c.Run("sdk:callFunction('closeFloat', Renvonor.SWriter.Create(), cb)");
            // The log holds the whole sequence in order: setup with the channel JSON, the login
            // prompt line, startLogin, startFloating after the successful login, and stopFloating
            // from closeFloat. Carriage returns are stripped so the expected "\n" endings match on
            // any platform.
            Assert.Contains("currentActivity.initU3dParams __sdk {\"channel_id\":\"0\",\"channel_name\":\"自然注册\",\"game_id\":\"13\","
                + "\"game_name\":\"第7装甲师(安卓版)\",\"game_appid\":\"YOUR_GAME_APPID\",\"paysdk_signkey\":\"YOUR_PAYSDK_SIGN_KEY\","
                + "\"paysdk_address\":\"http://pay.example:8000/sdk.php?s=\"}\n显示登录\ncurrentActivity.startLogin\n"
                + "currentActivity.startFloating\ncurrentActivity.stopFloating\n", c.Log.Replace("\r", ""));
        }
    }

    [Fact]
    public void ConnectAdaptersKeepTheSdkBaseDefaults()
    {
        foreach (Func<string, Channel> of in new Func<string, Channel>[] { Channel.Of<ConnectToiOS>, Channel.Of<ConnectToAndroid> })
        {
            using (Channel c = of("ann"))
            {
                c.Run("sdk:ShowLoginView(cb, out) sdk:ShowPayView(payRecord(), cb) sdk:loginOut(cb) sdk:callFunction('submit', payRecord(), cb) said(tostring(sdk:getQuickChannel()))");
                // All four calls leave heard empty, and getQuickChannel returns 0, which said
                // records as the only entry.
                Assert.Equal("0", c.Heard);
            }
        }
    }

    [Fact]
    public void QuickPaymentAnswersUnpaidAndOnlyTheDevicesSuccessReachesLua()
    {
        using (Channel c = Channel.Of<SdkForQuick>("ann"))
        {
            // The handle is kept so the test can call onPaySuccess directly.
            QuickSdkHandle handle = c.sdk.AddComponent<QuickSdkHandle>();
            c.Frames(1);
            c.Run("sdk:ShowPayView(payRecord(), cb)");
            c.Frames(1);
            // The price 600 is logged as amount and price 6, a hundredth of it. The order id also
            // goes in as extrasParams, and roleCreateTime is 0.
            Assert.Contains("QuickSDK.pay goodsID=gems60 goodsName=Gems goodsDesc=60 gems amount=6 price=6 count=1 cpOrderID=order-1 extrasParams=order-1 callbackUrl=notify role gameRoleID=42 gameRoleName=Ann gameRoleLevel=7 roleCreateTime=0 serverID=3 serverName=S3", c.Log);
            // The immediate answer is a failure, which Lua does not hear.
            Assert.Contains("QuickSdk 订单支付失败 orderId:order-1", c.Log);
            Assert.Equal("", c.Heard);
            handle.onPaySuccess(new quicksdk.PayResult { orderId = "order-1" });
            // Success for order-1 calls cb with two empty strings, which is heard as "|".
            Assert.Equal("|", c.Heard);
        }
    }

    [Fact]
    public void GooglePlayPaymentSendsTheOrderToTheActivityAndHandsOnTheFirstDeviceResultOnly()
    {
        using (Channel c = Channel.Of<SDKForGooglePlay>("ann"))
        {
            c.Run("sdk:ShowPayView(payRecord(), cb)");
            // The whole pay record goes to the activity as JSON, with uid, level, zoneId and
            // iosPayType as numbers and price as the string "600".
            Assert.Contains("currentActivity.ShowPayView {\"uid\":42,\"roleName\":\"Ann\",\"level\":7,\"zoneId\":3,\"zoneName\":\"S3\",\"price\":\"600\","
                + "\"name\":\"Gems\",\"desc\":\"60 gems\",\"orderId\":\"order-1\",\"notifyUrl\":\"notify\",\"ussign\":\"sign\","
                + "\"ucAccountId\":\"uc-1\",\"iosPayType\":1,\"iosPayCode\":\"gems60\"}", c.Log);
            Assert.Equal("", c.Heard);
            c.Device("OnGooglePlayCallBack", "failed");
            c.Device("OnGooglePlayCallBack", "again");
            // Only the first device result is passed on, as cb("failed", "failed"); the second,
            // "again", adds nothing.
            Assert.Equal("failed|failed", c.Heard);
        }
    }

    [Fact]
    public void ApplePaymentStartsNothingAndHandsOnTheFirstDeviceResultOnly()
    {
        using (Channel c = Channel.Of<SdkForApple>("ann"))
        {
            c.Run("sdk:ShowPayView(payRecord(), cb)");
            Assert.Equal("", c.Heard);
            c.Device("PayResultCallback", "cancel");
            c.Device("PayResultCallback", "again");
            // The first device result is heard as cb("cancel", "cancel"), and the later one is
            // dropped.
            Assert.Equal("cancel|cancel", c.Heard);
        }
    }

    [Fact]
    public void MyCardPaymentCancelReachesLua()
    {
        using (Channel c = Channel.Of<SDKForOffical>("ann"))
        {
            c.Run("sdk:ShowPayView(payRecord(), cb)");
            c.Device("PayCancel", "");
            // The device's PayCancel is heard as cb with "Cancel" and an empty string.
            Assert.Equal("Cancel|", c.Heard);
        }
    }

    [Fact]
    public void AlyNewPaymentSendsTheOrderToTheActivityAndIsHeardOnlyForTheDevicesCode100()
    {
        using (Channel c = Channel.Of<SDKForAlyNew>("ann"))
        {
            c.Run("sdk:ShowPayView(payRecord(), cb)");
            // startPay gets the goods name, the price, the order id as extend, the description,
            // and the server and role values all as strings, with the level sent as grade.
            Assert.Contains("currentActivity.startPay {\"name\":\"Gems\",\"price\":\"600\",\"extend\":\"order-1\",\"desc\":\"60 gems\","
                + "\"serverId\":\"3\",\"serverName\":\"S3\",\"roleId\":\"42\",\"roleName\":\"Ann\",\"grade\":\"7\"}", c.Log);
            c.Device("callBack", "{\"retCode\":\"paycallback\",\"retMessage\":\"\",\"code\":\"-100.0\"}");
            // A code of -100.0 is not heard; only 100.0 calls cb("pay", "pay").
            Assert.Equal("", c.Heard);
            c.Device("callBack", "{\"retCode\":\"paycallback\",\"retMessage\":\"\",\"code\":\"100.0\"}");
            Assert.Equal("pay|pay", c.Heard);
        }
    }

    [Fact]
    public void QuickRoleCallsHandTheSdkTheRoleLuaWrote()
    {
        using (Channel c = Channel.Of<SdkForQuick>("ann"))
        {
            c.Run(@"local function role()
                    local w = Renvonor.SWriter.Create()
                    w:WriteLong(42) w:WriteString('Ann') w:WriteInt(7) w:WriteLong(1500000000) w:WriteInt(3) w:WriteString('S3')
                    return w
                end
                sdk:callFunction('createRole', role(), cb) sdk:callFunction('enterGame', role(), cb) sdk:callFunction('submit', role(), cb)");
            Assert.Contains("QuickSDK.createRole " + Role, c.Log);
            Assert.Contains("QuickSDK.enterGame " + Role, c.Log);
            // The submit call is logged as updateRole.
            Assert.Contains("QuickSDK.updateRole " + Role, c.Log);
        }
    }

    [Fact]
    public void AlyNewHandsReYunTheAccountAndPaymentEventsLuaWrote()
    {
        using (Channel c = Channel.Of<SDKForAlyNew>("ann"))
        {
            c.Run(@"local function strs(...)
                    local w = Renvonor.SWriter.Create()
                    for _, s in ipairs({...}) do w:WriteString(s) end
                    return w
                end
                sdk:callFunction('setRegisterWithAccountID', strs('ann'), cb)
                sdk:callFunction('setLoginWithAccountID', strs('ann'), cb)
                local w = strs('order-1', 'alipay', 'CNY') w:WriteInt(600) sdk:callFunction('setPaymentStart', w, cb)
                w = strs('order-1', 'alipay', 'CNY') w:WriteInt(650) sdk:callFunction('setPayment', w, cb)");
            Assert.Contains("ReYunTrack.Track_Init YOUR_REYUN_APP_KEY android_partner", c.Log);
            Assert.Contains("ReYunTrack.Track_Register ann", c.Log);
            Assert.Contains("ReYunTrack.Track_Login ann", c.Log);
            // Amounts arrive in hundredths: 600 is logged as 6 and 650 as 6.5.
            Assert.Contains("ReYunTrack.Track_SetPaymentStart order-1 alipay CNY 6", c.Log);
            Assert.Contains("ReYunTrack.Track_SetPayment order-1 alipay CNY 6.5", c.Log);
            // None of the tracking calls answers through cb.
            Assert.Equal("", c.Heard);
        }
    }

    [Fact]
    public void UpdateCheckAndRestartAreAndroidOnlySoNoUpdateResultReachesLua()
    {
        using (Channel c = Channel.Of<SdkForQuick>("ann"))
        {
            c.Run("sdk:callFunction('checkLBUpdate', Renvonor.SWriter.Create(), cb) sdk:callFunction('restartApp', Renvonor.SWriter.Create(), cb)");
            // Even an update result sent by the device does not reach Lua here.
            c.Device("onLBUpdate", "1");
            Assert.Equal("", c.Heard);
        }
    }

    [Fact]
    public void MyFacebookFromLuaSignsInQueriesInvitesAndSignsOut()
    {
        using (Channel c = new Channel("ann"))
        {
            // No channel component is needed, because MyFacebook is created from Lua and calls
            // straight into the Facebook library.
            c.Run(@"local fb = MyFacebook.New()
                fb:login(cb)
                fb:getInvitableFriends(said)
                fb:inviteFriendJoinGame('7,8', said)
                fb:isLikeFBPage('tankpage', said)
                fb:logOut()");
            // Login is heard as "|ann;tok"; of the three queries given said, two add a {"data":[]}
            // entry.
            Assert.Equal("|ann;tok;{\"data\":[]};{\"data\":[]}", c.Heard);
            Assert.Contains("FB.API GET /me/invitable_friends?fields=id,name,picture.width(128).height(128)&limit=100", c.Log);
            Assert.Contains("FB.AppRequest 快來和我一起玩吧！ title=邀請好友加入雷霆行動 filters=app_non_users", c.Log);
            Assert.Contains("FB.API GET /tankpage", c.Log);
            // isLikeFBPage queries both the page itself and the account's likes of that page.
            Assert.Contains("FB.API GET /me/likes/tankpage", c.Log);
            // logOut leaves the library signed out.
            Assert.False(Facebook.Unity.FB.IsLoggedIn);
        }
    }

    [Fact]
    public void LauncherSetsUpCrashReportingAndAttributionAndLuaTracksEvents()
    {
        using (Channel c = new Channel(null))
        {
            // isLauncher is set before the component is added and reset together with Instance
            // afterwards, because both are static and would otherwise leak into other tests.
            Race.Launcher.isLauncher = true;
            GameObject go = new GameObject("launcher");
            Race.Launcher launcher = go.AddComponent<Race.Launcher>();
            try
            {
                // The two private setup methods are called directly by reflection rather than
                // through the launcher's start-up.
                typeof(Race.Launcher).GetMethod("initBugly", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(launcher, null);
                typeof(Race.Launcher).GetMethod("initAppsFlyer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(launcher, null);
            }
            finally
            {
                Object.DestroyImmediate(go);
                Race.Launcher.isLauncher = false;
                Race.Launcher.Instance = null;
            }
            c.Run(@"local t = appsflyerTrack.Instance()
                t:registerTrack() t:createCharactorTrack() t:finishGuideTrack() t:firstPayTrack(6) t:purchaseTrack(6.5)
                t:gradeUpTrack(12) t:chapterPassTrack(3) t:vipUpTrack(2)");
            // The log must match exactly and in order. It holds the crash reporting setup, then
            // the attribution setup ending with the af_start event, then one rich event per Lua
            // call with its value, such as firstPayTrack(6) logged as af_revenue=6.
            Assert.Contains("BuglyAgent.ConfigDebugMode False\nBuglyAgent.InitWithAppId YOUR_BUGLY_ANDROID_APP_ID\nBuglyAgent.EnableExceptionHandler\n"
                + "AppsFlyer.setAppsFlyerKey YOUR_APPSFLYER_DEV_KEY\nAppsFlyer.setAppID YOUR_APPSFLYER_APP_ID\nAppsFlyer.init YOUR_APPSFLYER_DEV_KEY\n"
                + "AppsFlyer.trackRichEvent af_start {}\nAppsFlyer.trackRichEvent af_register {}\nAppsFlyer.trackRichEvent af_create_charactor {}\n"
                + "AppsFlyer.trackRichEvent af_finish_guide {}\nAppsFlyer.trackRichEvent af_first_pay {af_revenue=6}\n"
                + "AppsFlyer.trackRichEvent af_purchase {af_revenue=6.5}\nAppsFlyer.trackRichEvent af_grade_up {af_grade=12}\n"
                + "AppsFlyer.trackRichEvent af_chapter_pass {af_chapter=3}\nAppsFlyer.trackRichEvent af_vip_up {af_vip=2}\n", c.Log.Replace("\r", ""));
        }
    }

    [Fact]
    public void ScreenshotGoesToTheAlbumLuaNamedAndTheDesktopCallsNoCallback()
    {
        using (Channel c = new Channel(null))
        {
            // out is passed as the callback, so any call to it would show up in heard.
            c.Run("Race.CustomScreenshotManager.GetInstance():saveScreenshot('shot', 'desc', out)");
            c.Frames(1);
            // The album and description that Lua named reach the save call.
            Assert.Contains("ScreenshotManager.Save(shot, desc, True)", c.Log);
            // On the desktop, no callback runs.
            Assert.Equal("", c.Heard);
        }
    }
}
