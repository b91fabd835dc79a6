using System;
using System.Collections.Generic;
using Battle;
using Race;
using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// The PvE battle controller that FightModule adds to "Game": the units by formation id (ids above
/// 10 are the attacking side), their loading and entry along the scene's "pathway", the geometry of
/// each fight, the camera, and the fight flow that Lua drives through FightModule.
/// The pathway holds one child per fight, named by its 1-based index; each has the block
/// positions "Attack" and "Defense" and one WaypointCircuit per unit id (or per ally path name)
/// whose last waypoint is where that unit stands.
/// </summary>
public class BattleControl : MonoBehaviour {
    public int  fightIndex;
    public int  firstFightIndex;
    public bool isFighting = false;
    public bool isStoryFighting = false;

    public GameObject mainCamera;
    public PlaneFly   _planeScript;

    public Vector3[] battleDirections;
    public Vector3[] battleAttackPositions;
    public Vector3[] battleDefensePositions;
    public Vector3[] battleCenterPositions;
    public float[]   battleSpeedScale;

    private static BattleControl _instance;

    private Dictionary<int, Unit> _units = new Dictionary<int, Unit>();
    // Units driving in; the round begins when the last of them arrives.
    private List<Unit> _entering = new List<Unit>();
    private Transform  _pathway;
    private GameObject _tankLayer;
    private GameObject _hpBar;
    private Transform  _cameraRoot;
    private Transform  _cameraOrigin;
    private int        _totalDamage;

    public static BattleControl GetInstance() {
        return _instance;
    }

    private void Awake() {
        _instance     = this;
        _tankLayer    = transform.Find("Tanks").gameObject;
        _hpBar        = transform.Find("HpBar").gameObject;
        _cameraRoot   = transform.Find("CameraRoot");
        _cameraOrigin = _cameraRoot.Find("Origin");
        mainCamera    = _cameraRoot.Find("CameraBase/Camera").gameObject;
        _planeScript  = transform.Find("Plane").GetComponent<PlaneFly>();

        _pathway = GameObject.Find("pathway").transform;
        int count = _pathway.childCount;
        battleDirections       = new Vector3[count];
        battleAttackPositions  = new Vector3[count];
        battleDefensePositions = new Vector3[count];
        battleCenterPositions  = new Vector3[count];
        battleSpeedScale       = new float[count];
        for (int i = 0; i < count; i++) {
            Transform fight = _pathway.Find((i + 1).ToString());
            Vector3 attack  = fight.Find("Attack").position;
            Vector3 defense = fight.Find("Defense").position;
            battleAttackPositions[i]  = attack;
            battleDefensePositions[i] = defense;
            battleCenterPositions[i]  = (attack + defense) / 2;
            battleDirections[i]       = (defense - attack).normalized;
            battleSpeedScale[i]       = 1.0f;
        }
    }

    /// <summary>
    /// The unit type given, or for 0 the type the model's bones show (armored car when none do).
    /// </summary>
    public static Unit.UnitType getUnitType(GameObject model, int type) {
        if (type > 0) {
            return (Unit.UnitType)type;
        }
        Transform t = model.transform;
        if (t.Find("Root/dipan/houzuoli/RotationPoint") != null) {
            return Unit.UnitType.tank;
        }
        if (t.Find("Root/dipan/RotationPoint2/Dummy1/RotationPoint") != null) {
            return Unit.UnitType.bigcannon;
        }
        if (t.Find("Root/dipan/RotationPoint2/RotationPoint") != null) {
            return Unit.UnitType.artillery;
        }
        if (t.Find("Root/Dummy001/houzuoli/RotationPoint01") != null) {
            return Unit.UnitType.rockcar;
        }
        return Unit.UnitType.armoredcar;
    }

    public Unit getUnitById(int id) {
        Unit unit = null;
        _units.TryGetValue(id, out unit);
        return unit;
    }

    /// <summary>
    /// Builds the unit of its type on a clone of its model under Game/Tanks, on the path of its id in
    /// the current fight. A unit already on that id is replaced.
    /// </summary>
    public void loadUnit(int id, bool isPet, int type, string prefabModel, UnitData data) {
        removeUnit(id);
        GameObject go = new GameObject("Unit" + id);
        go.transform.parent = _tankLayer.transform;
        GameObject model = NGUITools.AddChild(go, PrefabPool.GetInstance().GetPrefab(prefabModel));
        Unit.UnitType unitType = getUnitType(model, type);

        WaypointProgressTracker tracker = go.AddComponent<WaypointProgressTracker>();
        tracker.target = new GameObject("Target" + id).transform;
        tracker.target.parent = _tankLayer.transform;
        TankMoveAI moveAI = go.AddComponent<TankMoveAI>();
        moveAI.m_Target = tracker.target;

        Unit unit = addUnit(go, unitType);
        unit.id           = id;
        unit.type         = unitType;
        unit.isPet        = isPet;
        unit.isAttack     = id > 10;
        unit.unitModel    = model.transform;
        unit._unitData    = data;
        unit.maxHp        = data.maxHp;
        unit.heath        = data.hp;
        unit.initAnger    = data.initenergy;
        unit.anger        = data.energy;
        unit.isPlayerRole = data.isPlayerRole;
        unit.flag         = data.flag;
        unit.enterTime    = data.enterTime;
        unit.unit_name    = data.name;
        unit.moveAIScript = moveAI;
        unit.shadow       = NGUITools.AddChild(go, PrefabPool.GetInstance().GetPrefab("Effect/Battle/Shadows"));
        if (unitType == Unit.UnitType.copter) {
            // The copter turns its tracker on when it flies.
            ((Copter)unit).tracker = go.AddComponent<CopterMove>();
            ((Copter)unit).tracker.enabled = false;
        }
        setPath(unit, id.ToString());
        unit.onLoad();

        // The bar stays hidden until the unit has entered.
        unit._scriptHPBar = NGUITools.AddChild(go, _hpBar).GetComponent<NodeHpBar>();
        unit._scriptHPBar.setHp(unit.heath * 100 / unit.maxHp);
        unit._scriptHPBar.setMp(unit.anger);
        _units[id] = unit;
    }

    private Unit addUnit(GameObject go, Unit.UnitType type) {
        if (type == Unit.UnitType.artillery) {
            return go.AddComponent<Artillery>();
        }
        else if (type == Unit.UnitType.rockcar) {
            return go.AddComponent<RockCar>();
        }
        else if (type == Unit.UnitType.armoredcar) {
            return go.AddComponent<ArmoredCar>();
        }
        else if (type == Unit.UnitType.copter) {
            return go.AddComponent<Copter>();
        }
        else if (type == Unit.UnitType.bigcannon) {
            return go.AddComponent<BigCannon>();
        }
        else if (type == Unit.UnitType.bunker) {
            return go.AddComponent<Bunker>();
        }
        else if (type == Unit.UnitType.fantan) {
            return go.AddComponent<Fantan>();
        }
        // Tanks, and the warship, which has no class of its own.
        return go.AddComponent<Tank>();
    }

    /// <summary>
    /// Puts the unit on the named path of the current fight: it drives from the first waypoint to
    /// the last, where it stands (a copter fires from there).
    /// </summary>
    private void setPath(Unit unit, string pathName) {
        unit.waypoint       = _pathway.Find(fightIndex + "/" + pathName).GetComponent<WaypointCircuit>();
        unit.moveStartIndex = 0;
        unit.moveEndIndex   = unit.waypoint.Waypoints.Length - 1;
        unit.standPosition  = unit.waypoint.Waypoints[unit.moveEndIndex].position;
        if (unit is Copter) {
            ((Copter)unit).fireWaypoint = unit.waypoint.Waypoints[unit.moveEndIndex];
        }
    }

    private void removeUnit(int id) {
        Unit unit = getUnitById(id);
        if (unit != null) {
            unit.destoryObject();
            Destroy(unit.GetComponent<WaypointProgressTracker>().target.gameObject);
            Destroy(unit.gameObject);
        }
        _units.Remove(id);
    }

    /// <summary>
    /// Brings back a unit that died in this fight, with the hp Lua gives.
    /// </summary>
    public void reviveUnit(UnitData data) {
        Unit unit = getUnitById(data.id);
        unit.gameObject.SetActive(true);
        unit.doRevive(data);
        unit.moveAIScript.m_Target = unit.GetComponent<WaypointProgressTracker>().target;
    }

    /// <summary>
    /// The units of ids ("11,12,..."; null for every live unit) enter: normally they drive in
    /// along their paths, otherwise they appear where they stand. A camera state above 0 (see
    /// RotateCamera) is switched to first.
    /// </summary>
    public void doFighterEnter(bool isNormal, string ids, int camera) {
        if (camera > 0 && mainCamera.GetComponent<RotateCamera>().cameraState != camera) {
            switchCamera();
        }
        List<Unit> units = new List<Unit>();
        if (ids == null) {
            foreach (Unit unit in _units.Values) {
                if (unit.isAlive) {
                    units.Add(unit);
                }
            }
        }
        else {
            foreach (string id in ids.Split(',')) {
                units.Add(getUnitById(int.Parse(id)));
            }
        }
        foreach (Unit unit in units) {
            enterUnit(unit, isNormal);
        }
    }

    /// <summary>
    /// Allied units of ids enter along the paths of the same place in paths ("a,b,...").
    /// </summary>
    public void doAlliesFighterEnter(bool isNormal, string ids, string paths) {
        string[] idList   = ids.Split(',');
        string[] pathList = paths.Split(',');
        for (int i = 0; i < idList.Length; i++) {
            Unit unit = getUnitById(int.Parse(idList[i]));
            unit.isAllies = true;
            setPath(unit, pathList[i]);
            enterUnit(unit, isNormal);
        }
    }

    public void enter() {
        doFighterEnter(true, null, 0);
    }

    private void enterUnit(Unit unit, bool isNormal) {
        unit.enter();
        // A pet only flies in; it is not waited for.
        if (unit.isPet) {
            unit.move();
            return;
        }
        _entering.Add(unit);
        if (isNormal) {
            unit.move();
        }
        else {
            Vector3 dir = battleDirections[fightIndex - 1];
            unit._transform.position = unit.standPosition;
            unit._transform.rotation = Quaternion.LookRotation(unit.isAttack ? dir : -dir);
            unit._scriptHPBar.gameObject.SetActive(true);
            onEnter(unit);
        }
    }

    /// <summary>
    /// A unit has arrived. Once all have, the round begins, unless a story holds it.
    /// </summary>
    public void onEnter(Unit unit) {
        if (_entering.Remove(unit) && _entering.Count == 0 && !isStoryFighting) {
            beginRoundFighting();
        }
    }

    /// <summary>
    /// The player's unit is coming in: the camera takes this fight's view.
    /// </summary>
    public void onPlayerEnter() {
        setCameraOrign();
    }

    /// <summary>
    /// Hits count from now on; bunker guns open up, and Lua hears that the tanks are in.
    /// </summary>
    public void beginRoundFighting() {
        isFighting = true;
        foreach (Unit unit in _units.Values) {
            if (unit is Bunker && unit.isAlive) {
                ((Bunker)unit).beginBunkerFight();
            }
        }
        FightModule.GetInstance().onTankEnter();
    }

    public void onRoundFightingEnd() {
        isFighting = false;
        foreach (Unit unit in _units.Values) {
            if (unit is Bunker) {
                ((Bunker)unit).clearBunker();
            }
        }
    }

    /// <summary>
    /// The dead are cleared away, and the living take their paths in the new fight, to enter again.
    /// </summary>
    public void onNextBattle(int fightIndex) {
        foreach (int id in new List<int>(_units.Keys)) {
            Unit unit = _units[id];
            if (unit.isAlive) {
                setPath(unit, id.ToString());
            }
            else {
                removeUnit(id);
            }
        }
    }

    /// <summary>
    /// The rest of the fight is skipped: args are the ids of the units its result leaves dead.
    /// </summary>
    public void onFightJump(object[] args) {
        foreach (object id in args) {
            Unit unit = getUnitById(Convert.ToInt32(id));
            if (unit != null) {
                unit.dead(Unit.UnitState.dead);
            }
        }
        onRoundFightingEnd();
    }

    public void clear() {
        isFighting = false;
        foreach (int id in new List<int>(_units.Keys)) {
            removeUnit(id);
        }
        _entering.Clear();
    }

    public void switchCamera() {
        mainCamera.GetComponent<RotateCamera>().switchCameraState();
    }

    /// <summary>
    /// The camera's view of the current fight: from behind the attacking block, looking along the
    /// battle direction.
    /// </summary>
    public void setCameraOrign() {
        _cameraRoot.position = battleAttackPositions[fightIndex - 1];
        _cameraRoot.rotation = Quaternion.LookRotation(battleDirections[fightIndex - 1]);
        mainCamera.transform.parent.localPosition = Vector3.zero;
        mainCamera.transform.parent.localRotation = Quaternion.identity;
        mainCamera.transform.position = _cameraOrigin.position;
        mainCamera.transform.rotation = _cameraOrigin.rotation;
        mainCamera.GetComponent<RotateCamera>().setEnable(true);
    }

    public void shakeCamera() {
        shakeCamera(0.5f, 30f);
    }

    public void shakeCamera(float time, float fps) {
        mainCamera.GetComponent<ShakeCamera>().shakeCamera(time, fps);
    }

    /// <summary>
    /// A 3D animation is a step of a story scene played on the battlefield, named as that scene
    /// names it: the desert battle (Scene/desert2) looks over the scene, has its tanks hit and
    /// opens its gate; the missile scene (CG/CG_2) launches with param seconds on its clock, then
    /// shrinks and grows its view. A scene starts with its first step, on "Game".
    /// </summary>
    public void play3DAnim(string name, int param) {
        if (name == "lookScene" || name == "hitTank" || name == "openDoor") {
            StoryFirstControl desert = StoryFirstControl.getInstance();
            if (desert == null) {
                desert = gameObject.AddComponent<StoryFirstControl>();
                desert.init(mainCamera, _pathway.Find(fightIndex.ToString()).gameObject.GetComponentsInChildren<WaypointCircuit>());
            }
            if (name == "lookScene") {
                desert.lookScene(onStoryActionEnd);
            }
            else if (name == "hitTank") {
                desert.hitTank();
            }
            else {
                desert.openDoor(onStoryActionEnd);
            }
        }
        else if (name == "fasheHeDan") {
            StoryBombControl bomb = gameObject.AddComponent<StoryBombControl>();
            bomb.init(mainCamera);
            bomb.fasheHeDan(param);
        }
        else if (name == "scaleSmall") {
            StoryBombControl.GetInstance().scaleSmall();
        }
        else if (name == "scaleBig") {
            StoryBombControl.GetInstance().scaleBig();
        }
    }

    // The desert scene's steps end in a callback; like the other scenes, it moves the story on.
    private void onStoryActionEnd() {
        FightModule.GetInstance().storyNext(1);
        FightModule.GetInstance().storyRefresh(1);
    }

    /// <summary>
    /// A CG is named after its prefab: CG_4-7 is the forest drive, CG_3-6 the port, played act by
    /// act (playTime 1, 2, 4 and 11). The scene goes on "Game" when its CG first plays.
    /// </summary>
    public void playCG(string name, int playTime) {
        if (name == "CG_4-7") {
            StoryForestControl forest = gameObject.AddComponent<StoryForestControl>();
            forest.init(mainCamera, _tankLayer);
            forest.PlayCG();
        }
        else if (name == "CG_3-6") {
            StoryPortControl port = StoryPortControl.getInstance();
            if (port == null) {
                port = gameObject.AddComponent<StoryPortControl>();
                port.init(mainCamera);
            }
            if (playTime == 1) {
                port.PlayCG1();
            }
            else if (playTime == 2) {
                port.PlayCG2();
            }
            else if (playTime == 4) {
                port.PlayCG4();
            }
            else if (playTime == 11) {
                port.PlayCG11();
            }
        }
    }

    public void beginTotalDamage() {
        _totalDamage = 0;
    }

    public void addTotalDamage(int value) {
        _totalDamage += value;
    }

    /// <summary>
    /// The damage of the step, when it did any, over the ground point the camera looks at (the
    /// middle of the view).
    /// </summary>
    public void showTotalDmage() {
        if (_totalDamage <= 0) {
            return;
        }
        var script = UIPool.getInstance().getBattleNumber(UIPool.Type.total).GetComponent<NodeFightDamageNum>();
        script._fightCamera = mainCamera.GetComponent<Camera>();
        script._targetTransform = _cameraRoot;
        script._text = _totalDamage + "";
        script._type = NodeFightDamageNum.TextType.Normal;
        script.restart();
    }
}
