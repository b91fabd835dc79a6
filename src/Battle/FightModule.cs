/*
 * Serves as the C# side of a battle that Lua drives. Lua-facing entry points forward to the
 * BattleControl singleton, and C# events call named global Lua functions through BeginPCall, PCall
 * and EndPCall. onBattleBegin builds the scene objects, including the Game object that carries
 * BattleControl; in the editor it also opens a report writer, which onBattleEnd closes. fightCount
 * is reset at battle begin and advanced by onUnitsLoadFinish, and it picks which story stage is
 * checked before units enter. isFighting blocks nextRound from calling Lua again until a new fight
 * is prepared or the battle ends.
 */
using UnityEngine;
using PD.Res;
using LuaInterface;
using System;
using System.IO;

namespace Battle
{
     /// <summary>
     /// 战斗模块
     /// </summary>
    public  class FightModule: Race.Singleton<FightModule>
    {
        public static FightModule GetInstance()
        {
            return FightModule.Instance;
        }

        /// <summary>
        /// Set true after nextRound has called into Lua; onPrepareFirstFight, onPrepareNextFight
        /// and onBattleEnd clear it.
        /// </summary>
        private bool isFighting = false;

        /// <summary>
        /// Counts onUnitsLoadFinish calls since onBattleBegin; only the values 1 to 3 lead to
        /// anything.
        /// </summary>
        private int fightCount = 0;

        /// <summary>
        /// Writer for the report file; it is only created in the editor and stays null elsewhere,
        /// which is why onBattleEnd checks it before closing.
        /// </summary>
        public StreamWriter sw;

        public int beginFightIndex = 0;

        private void Start()
        {
        }
        /// <summary>
        /// Creates the Game object carrying BattleControl and names the scene objects, so it has to
        /// run before the BattleControl calls in this class; onBattleReview later finds these
        /// objects by the names given here.
        /// </summary>
        public void onBattleBegin(int battleType, int beginFightIndex)
        {
            fightCount = 0;
            this.beginFightIndex = beginFightIndex;
            UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UIRoot2D");
            UnityEngine.AudioListener audListener = UnityEngine.GameObject.Find("UIRoot2D/Camera").GetComponent<UnityEngine.AudioListener>();
            // The UI camera's audio listener is turned off for the battle; nothing in this class
            // turns it back on.
            audListener.enabled = false;
            
            UnityEngine.GameObject uiPoolPrefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("BattlePrefab/UIPool");

            // NGUITools.AddChild parents the pool under UIRoot2D, unlike AudioManager and Game,
            // which are instantiated at the scene root.
            UnityEngine.GameObject uiPool = NGUITools.AddChild(uiRoot, uiPoolPrefab);

            uiPool.name = "UIPool";

            UnityEngine.GameObject audioManagerPrefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("BattlePrefab/AudioManager");

            UnityEngine.GameObject audioManager = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(audioManagerPrefab);

            audioManager.name = "AudioManager";

            UnityEngine.GameObject gamePrefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("BattlePrefab/Game");

            UnityEngine.GameObject game = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(gamePrefab);

            game.name = "Game";

            game.AddComponent<BattleControl>();
            if (Application.isEditor)
            {
                // Any earlier report is deleted first, so OpenOrCreate starts from an empty file
                // instead of overwriting only the start of old content.
                string path = Application.dataPath + "/report.txt";
                if (System.IO.File.Exists(path))
                {
                    File.Delete(path);
                }

                FileStream stream = new FileStream(path, FileMode.OpenOrCreate);
                sw = new StreamWriter(stream);
            }
        }

        public void onBattleEnd()
        {
            isFighting = false;
            BattleControl.GetInstance().clear();
            if (sw != null)
            {
                sw.Close();
            }
        }

        public void onBattleReview() {
            // DestroyImmediate removes the objects at once rather than at the end of the frame, so
            // later code in the same frame no longer finds them by name.
            UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("Game"));
            UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("pathway"));
            UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("AudioManager"));
        }
        //强者上场
        public void loadUnit(UnitData data)
        {
            // Null unit data is dropped here instead of being passed to BattleControl.
            if (data == null)
            {
                return;
            }
            BattleControl.GetInstance().loadUnit(data.id, data.isPet, data.type, data.prefabModel, data);
        }
        //英雄复活
        public void reviveUnit(UnitData data)
        {
            if (data == null)
            {
                return;
            }
            BattleControl.GetInstance().reviveUnit(data);
        }

        public void onUnitsLoadFinish(int fightIndex)
        {
            // Worked example: the second call after onBattleBegin makes fightCount 2 and calls
            // csStoryRefresh(2). If Lua returns false, fighters enter right away; if it returns
            // true, entry is not started here. The && short-circuit means Lua is only asked for
            // the matching stage, and from the fourth call on nothing happens.
            fightCount += 1;
            BattleControl.GetInstance().fightIndex = fightIndex;
            if (fightCount == 1 && !storyRefresh(1))
            {
                BattleControl.GetInstance().doFighterEnter(true, null,  0);
            }
            else if (fightCount == 2 && !storyRefresh(2))
            {
                BattleControl.GetInstance().doFighterEnter(true, null, 0);
            }
            else if (fightCount == 3 && !storyRefresh(3))
            {
                BattleControl.GetInstance().doFighterEnter(true, null, 0);
            }
        }
        //进入战斗时
        public void onPrepareFirstFight(int fightIndex)
        {
            // Stores the starting fight index on BattleControl and clears isFighting so that
            // nextRound can call Lua again.
            isFighting = false;
            BattleControl.GetInstance().fightIndex = fightIndex;
            BattleControl.GetInstance().firstFightIndex = fightIndex;
        }
        //进入回合阶段
        public void onPrepareNextFight(int fightIndex)
        {
            // Clearing isFighting lets nextRound start the new stage's round in Lua.
            isFighting = false;
            BattleControl.GetInstance().fightIndex = fightIndex;
            BattleControl.GetInstance().onNextBattle(fightIndex);
            
        }

        public void onRoundFightingEnd()
        {
            BattleControl.GetInstance().onRoundFightingEnd();
        }

        public void onFightJump(LuaTable luaTab)
        {
            // Flattens the Lua table into an object array for BattleControl.
            object[] args = luaTab.ToArray<object>();
            BattleControl.GetInstance().onFightJump(args);
        }

        public void fire(OnceData once)
        {
            // Only a living unit with the given attacker id receives the action; if the unit is
            // missing or dead, the action is dropped.
            Unit attack = BattleControl.GetInstance().getUnitById(once.attackId);
            if (attack != null && attack.isAlive)
            {
                attack.setOnceData(once);
                attack.prepareFire();
            }
        }

        public void switchCamera()
        {
            BattleControl.GetInstance().switchCamera();
        }

        public void switchPlaySpeed(int speed)
        {
            // Speed 1 is normal. Speed 2 halves the wait between actions (0.5) and speeds up
            // movement 1.5x and projectiles 1.4x. Any other value, including 0 or a negative one,
            // gets the fastest setting: 0.1, 2 and 1.6. The fields are static, so every unit is
            // affected at once.
            if (speed == 1)
            {
                Unit.nextOnceTimeScale = 1f;
                Unit.fightMoveSpeedScale = 1f;
                Unit.bombFlySpeedScale = 1f;
            }
            else if (speed == 2)
            {
                Unit.nextOnceTimeScale = 0.5f;
                Unit.fightMoveSpeedScale = 1.5f;
                Unit.bombFlySpeedScale = 1.4f;
            }
            else
            {
                Unit.nextOnceTimeScale = 0.1f;
                Unit.fightMoveSpeedScale = 2f;
                Unit.bombFlySpeedScale = 1.6f;
            }
        }

        public void setStoryControlFighting(bool isStory)
        {
            BattleControl.GetInstance().isStoryFighting = isStory;
        }
        //下过步骤 1.布阵 2.入场 3.开打 4.击杀 === 
        public void playNextStoryStep(int playTime, int storyId)
        {
            // Steps 1 to 3 each make fighters enter, step 5 resets the camera and starts round
            // fighting, and step 4 or any other value does nothing.
            if (playTime == 1)//布阵结束
            {
                BattleControl.GetInstance().doFighterEnter(true, null, 0);
            }
            else if (playTime == 2)
            {
                BattleControl.GetInstance().doFighterEnter(true, null, 0);
            }
            else if (playTime == 3)
            {

                BattleControl.GetInstance().doFighterEnter(true, null, 0);
            }
            else if (playTime == 5)
            {
                BattleControl.GetInstance().setCameraOrign();
                BattleControl.GetInstance().beginRoundFighting();
            }
        }

        public void doFighterEnter(bool isNormal, string ids, int camera)
        {
            BattleControl.GetInstance().doFighterEnter(isNormal, ids, camera);
        }

        public void doAlliesFighterEnter(bool isNormal, string ids, string paths)
        {
            BattleControl.GetInstance().doAlliesFighterEnter(isNormal, ids,paths);
        }

        public void play3DAnim(string name, int param)
        {
            BattleControl.GetInstance().play3DAnim(name, param);    
        }

        public void playCG(string name, int playTime)
        {
            BattleControl.GetInstance().playCG(name, playTime);
        }
        //播放剧情期间的配音
        public void playDialogSound(string name, int param)
        {
            // Everything from the first dot on is removed, because Resources.Load takes paths
            // without an extension; for example, "voice/a.b.ogg" becomes "voice/a". If the clip is
            // not found, the load returns null and no sound is played.
            name = name.Split('.')[0];
            AudioClip clip = Resources.Load<AudioClip>(name);
            if (clip != null)
            {
                AudioSource source = JWSoundManager.GetInstance().getSoundObj(-1L).GetComponent<AudioSource>();
                source.clip = clip;
                source.loop = false;
                source.volume = 2;
                source.Play();
            }
        }
        //开始战斗
        public void beginFight()
        {
            // BeginPCall records the Lua stack top, and PCall(top, n) calls the function with the
            // n arguments pushed since then. EndPCall then restores the stack; here no arguments
            // are passed.
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csBeginFight");    //调用lua方法
            int top = func.BeginPCall();    //调用准备
            func.PCall(top, 0);  //调用方法
            func.EndPCall(top);    //调用准备结束
        }

        public void nextRound()
        {
            // Once a round has been started, further calls return here until isFighting is
            // cleared. The flag is set only after the Lua call returns, so a call made from inside
            // csNextRound would still pass this check.
            if(isFighting){
                return;
            }
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csNextRound");    //调用lua方法
            int top = func.BeginPCall();    //调用准备
            func.PCall(top, 0);  //调用方法
            func.EndPCall(top);    //调用准备结束
            isFighting = true;
        }

        public void nextOnce()
        {
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csNextOnce");    //调用lua方法

            int top = func.BeginPCall();    //调用准备
            func.PCall(top, 0);  //调用方法
            func.EndPCall(top);    //调用准备结束
        }

        public bool storyRefresh(int playTime)
        {
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csStoryRefresh");    //调用lua方法
           
            int top = func.BeginPCall();    //调用准备
            // playTime is pushed between BeginPCall and PCall, which is why PCall is told there is
            // one argument. The boolean result is read from the stack top (-1) before EndPCall
            // clears the stack.
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, playTime);
            func.PCall(top, 1);  //调用方法
             
            bool result = LuaScriptMgr.GetBoolean(l, -1);
            func.EndPCall(top);    //调用准备结束
            return result;
        }

        public bool storyNext(int playTime)
        {
            // Uses the same call pattern as storyRefresh, with csStoryNext; nothing in this class
            // calls it.
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csStoryNext");    //调用lua方法

            int top = func.BeginPCall();    //调用准备
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, playTime);
            func.PCall(top, 1);  //调用方法
            bool result = LuaScriptMgr.GetBoolean(l, -1);
            func.EndPCall(top);    //调用准备结束
            return result;
        }

        public void onTankEnter()
        {
            // Passes a constant 0 as the single argument, and any value Lua returns is ignored.
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csOnTankEnter");    //调用lua方法

            int top = func.BeginPCall();    //调用准备
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, 0);
            func.PCall(top, 1);  //调用方法
            func.EndPCall(top);    //调用准备结束
        }

        public void doTimerEnd()
        {
            // Uses the same pattern as onTankEnter, calling csDoTimerEnd with a constant 0 and
            // ignoring any result.
            LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("csDoTimerEnd");    //调用lua方法

            int top = func.BeginPCall();    //调用准备
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, 0);
            func.PCall(top, 1);  //调用方法
            func.EndPCall(top);    //调用准备结束
        }
    }
}
