/*
 * Plays back a two-unit team battle in a split view. Awake registers the static instance and
 * spawns the UI pool and audio manager. Callers then load units and rounds and hook callbacks
 * before Start calls nextOnce. Each nextOnce takes the next round and spawns a unit on any side
 * whose unit is missing or dead. It makes both units fire at each other and schedules the next
 * call through doNextonce. When the rounds run out, endFight waits 2 s, reports state 0 and
 * clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class TeamPvp : MonoBehaviour
{
    public Camera leftCamera;
    public Transform leftNode;
    TeamUnit leftUnit;
    public Renderer leftRender;
    public Camera rightCamera;
    public Transform rightNode;
    TeamUnit rightUnit;
    public Renderer rightRender;
    public delegate void onPlayerStateChange(int site, int state);
    public delegate void onPlayerFightInfoChange(int side,int site, int type, long value);
    public delegate void onFightStateChange(int state);

    /// <summary>
    /// Update scrolls the backgrounds only while this is true; clear sets it false.
    /// </summary>
    private bool isRuning = true;

    /// <summary>
    /// Grows 0.3 per second of frame time, so after 2 s the left texture is offset by 0.6 and the
    /// right by -0.6.
    /// </summary>
    private float offset_x = 0;
    private Dictionary<int, TeamUnitData> mPlayerMap;
    private List<TeamOnceData> mOnceList;
    /// <summary>
    /// Index of the next round to play; isFightEnd stops nextOnce once endFight has run.
    /// </summary>
    private int onceIndex = 0;
    private bool isFightEnd = false;
    private TeamOnceData once;

    private onPlayerStateChange callback;
    private onPlayerFightInfoChange callback_info;
    private onFightStateChange callback_fight;

    //------------------------------------------------------------------------------------------------------
    private static TeamPvp _instance;
    public static TeamPvp getInstance() { return _instance; }
    /// <summary>
    /// Only the static reference is dropped; the component and its GameObject remain.
    /// </summary>
    public static void destory()
    {
        _instance = null;
    }
    //------------------------------------------------------------------------------------------------------
    void Awake()
    {
        // Set in Awake so other scripts can reach the battle through getInstance before Start
        // plays the first round.
        _instance = this;
        GameObject uiRoot = GameObject.Find("UIRoot2D");
        GameObject prefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("BattlePrefab/UIPool");
        GameObject uiPool = NGUITools.AddChild(uiRoot, prefab);
        uiPool.name = "UIPool";
        GameObject prefabAudio = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("BattlePrefab/AudioManager");
        GameObject objAudio = GameObject.Instantiate(prefabAudio);
        objAudio.name = "AudioManager";
    }

    /// <summary>
    /// Each init method replaces any earlier callback; the set methods below forward only when a
    /// callback is assigned, and otherwise drop the call.
    /// </summary>
    public void initPlayerStateChangeCallback(onPlayerStateChange callback)
    {
        this.callback = callback;
    }

    public void initPlayerFightInfoChangeCallback(onPlayerFightInfoChange callback_info)
    {
        this.callback_info = callback_info;
    }

    public void initFightStateChangeCallback(onFightStateChange callback_fight)
    {
        this.callback_fight = callback_fight;
    }
    //------------------------------------------------------------------------------------------------------
    public void setPlayerState(int site, int state)
    {
        if (callback != null)
        {
            callback(site, state);
        }
    }

    public void setPlayerFightInfoChange(int side, int site, int type, long value)
    {
        if (callback_info != null)
        {
            callback_info(side, site, type, value);
        }
    }

    public void setFightState(int state)
    {
        if (callback_fight != null)
        {
            callback_fight(state);
        }
    }
    //------------------------------------------------------------------------------------------------------
    public void loadAllPlayers(string strData)
    {
        mPlayerMap = new Dictionary<int, TeamUnitData>();

        // Units arrive as site,cardId,hp,prefab groups separated by ';'. For example,
        // "3,1001,500,A;12,1002,800,B" gives site 3 on side 1 and site 12 on side 2. A trailing
        // ';' yields an empty group, and int.Parse throws on it.
        string[] groups = strData.Split(';');
        foreach (string group in groups)
        {
            string[] datas = group.Split(',');
            TeamUnitData data = new TeamUnitData();
            data.site = int.Parse(datas[0]);
            data.cardId = int.Parse(datas[1]);
            data.hp = long.Parse(datas[2]);
            data.prefabName = datas[3];
            data.side = data.site < 10 ? 1 : 2;

            data.obj = new GameObject(data.site.ToString());
            data.model = Race.Singleton<Race.PrefabPool>.Instance.GetPrefabClone(data.prefabName);
            data.model.SetActive(false);

            mPlayerMap.Add(data.site, data);
        }
    }

    /// <summary>
    /// Same format with six comma fields per round; firstHandSite is not in this text and stays 0.
    /// </summary>
    public void loadAllOnces(string strData)
    {
        mOnceList = new List<TeamOnceData>();

        string[] groups = strData.Split(';');
        foreach (string group in groups)
        {
            string[] datas = group.Split(',');
            TeamOnceData data = new TeamOnceData();
            data.siteL = int.Parse(datas[0]);
            data.siteR = int.Parse(datas[1]);
            data.damageL = long.Parse(datas[2]);
            data.damageR = long.Parse(datas[3]);
            data.deadSite = int.Parse(datas[4]);
            data.moveSite = int.Parse(datas[5]);
            mOnceList.Add(data);
        }
    }

    /// <summary>
    /// The report's collections are used directly and are not copied.
    /// </summary>
    public void loadReport(TeamFightReport report)
    {
        mPlayerMap = report.mPlayerMap;
        mOnceList = report.mOnceList;
    }
    //------------------------------------------------------------------------------------------------------
    void Start()
    {
        // Units and rounds must be loaded before this first call, because nextOnce reads mOnceList
        // and mPlayerMap.
        nextOnce();
    }

    void Update()
    {
        if (!isRuning) { return; }
        offset_x += Time.deltaTime * 0.3f;
        // sharedMaterial changes the material asset itself, so every renderer that uses it scrolls
        // as well.
        leftRender.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offset_x, 0));
        rightRender.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(-offset_x, 0));
    }
    //------------------------------------------------------------------------------------------------------
    void OnDestroy()
    {
        _instance = null;
    }
    
    //------------------------------------------------------------------------------------------------------
    public void nextOnce()
    {
        if (isFightEnd) { return; }
        // An empty or exhausted round list ends the fight instead of reading past the end.
        if (onceIndex >= mOnceList.Count)
        {
            endFight();
            return;
        }
        once = mOnceList[onceIndex];

        TeamUnitData l = mPlayerMap[once.siteL];
        TeamUnitData r = mPlayerMap[once.siteR];

        TeamUnitData left = null;
        TeamUnitData right = null;

        // A round can name its sites in either order; the side-1 unit always goes to the left
        // node.
        if (l.side == 1)
        {
            left = l; right = r;
        }
        else
        {
            left = r; right = l;
        }

        // A living left unit carries over to the next round; a new one is built only when none
        // exists or the last one died, with hp copied before init and enter.
        if (leftUnit == null || !leftUnit.isAlive)
        {
            leftUnit = createTeamUnit(left);
            left.obj.transform.parent = leftNode;
            left.obj.transform.localPosition = Vector3.zero;
            left.obj.transform.localRotation = Quaternion.identity;

            left.model.transform.parent = left.obj.transform;
            left.model.transform.localPosition = Vector3.zero;
            left.model.transform.localRotation = Quaternion.identity;
            left.model.SetActive(true);
            Race.Utilities.setLayerWithName(left.obj, "Tank", true);
            leftUnit.hp = left.hp;
            leftUnit.init(left);
            leftUnit.enter(once);
        }

        if (rightUnit == null || !rightUnit.isAlive)
        {
            rightUnit = createTeamUnit(right);
            right.obj.transform.parent = rightNode;
            right.obj.transform.localPosition = Vector3.zero;
            right.obj.transform.localRotation = Quaternion.identity;

            right.model.transform.parent = right.obj.transform;
            right.model.transform.localPosition = Vector3.zero;
            right.model.transform.localRotation = Quaternion.identity;
            right.model.SetActive(true);
            Race.Utilities.setLayerWithName(right.model, "Tank", true);
            rightUnit.hp = right.hp;
            rightUnit.init(right);
            rightUnit.enter(once);
        }

        // Both sides must be present and alive before anyone fires.
        if (leftUnit != null && leftUnit.isAlive && rightUnit != null && rightUnit.isAlive)
        {
            onceFire();
        }

        // The index advances before the wait, so the next call reads the following round.
        onceIndex++;
        StartCoroutine(doNextonce());
    }

    private TeamUnit createTeamUnit(TeamUnitData data)
    {
        TeamUnit ret = null;
        // The model decides which unit component is added; unrecognised types fall back to the
        // armored car.
        Unit.UnitType type = BattleControl.getUnitType(data.model, 0);
        if (type == Unit.UnitType.tank)
        {
            ret = data.obj.AddComponent<TeamTank>();
        }
        else if (type == Unit.UnitType.rockcar)
        {
            ret = data.obj.AddComponent<TeamRockCar>();
        }
        else if (type == Unit.UnitType.armoredcar)
        {
            ret = data.obj.AddComponent<TeamArmoredCar>();
        }
        else if (type == Unit.UnitType.artillery)
        {
            ret = data.obj.AddComponent<TeamArtillery>();
        }
        else
        {
            ret = data.obj.AddComponent<TeamArmoredCar>();
        }

        return ret;
    }

    public void onceFire()
    {
        if (leftUnit.isAlive && rightUnit.isAlive)
        {
            // Targets are set before fire so each unit's shot and hit effects use the opposite
            // unit.
            leftUnit._targetUnit = rightUnit;
            rightUnit._targetUnit = leftUnit;
            leftUnit.fire(once);
            rightUnit.fire(once);
        }
    }
    
    public void endFight()
    {
        isFightEnd = true;
        StartCoroutine(doEndingFight());
    }

    IEnumerator doEndingFight()
    {
        yield return new WaitForSeconds(2);
        setFightState(0);
        clear();
    }

    /// <summary>
    /// Polls once per frame until both units are alive, waits 3 s, then polls until neither is
    /// attacking before playing the next round.
    /// </summary>
    IEnumerator doNextonce()
    {
        while (!leftUnit.isAlive || !rightUnit.isAlive)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(3);

        while(leftUnit.isAttacking || rightUnit.isAttacking)
        {
            yield return new WaitForEndOfFrame();
        }
        nextOnce();
    }

    /// <summary>
    /// Stops both units, switches on Blur on each camera present, and tears down the audio manager,
    /// UI pool and static instance.
    /// </summary>
    public void clear()
    {
        isRuning = false;
        if (leftUnit != null)
        {
            leftUnit.stop();
        }
        if (rightUnit != null)
        {
            rightUnit.stop();
        }

        if (leftCamera != null)
        {
            Blur blur = leftCamera.gameObject.GetComponent<Blur>();
            blur.enabled = true;
        }
        if (rightCamera != null)
        {
            Blur blur = rightCamera.gameObject.GetComponent<Blur>();
            blur.enabled = true;
        }
        AudioClipManager.destory();
        Battle.UIPool.destory();
        destory();
    }
}
