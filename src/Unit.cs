/*
 * Plays one battle unit's share of a turn-based fight: it drives the unit along waypoints into
 * place, plays each attack step described by an OnceData record, and shows hit results from
 * TargetData records as hp and anger bar updates, buff icons and floating numbers. Combat values
 * are not computed here; heath and anger are copied from those records at each step. BattleControl
 * and FightModule run the turn order: setOnceData has to come before prepareFire or fire, and an
 * attack hands control back by calling FightModule.nextOnce, most often through nextOnceWithDelay.
 * Subclasses add the visuals through the empty on* hooks, while buffList and countList together
 * keep one pooled buff icon per effect type with a reference count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using LuaInterface;
using Race;
using UnityEngine;
using UnityStandardAssets.Utility;
using Math     = System.Math;
using Random   = System.Random;
using Resources= UnityEngine.Resources;
 
/// <summary>
/// Base MonoBehaviour for every unit on the battlefield; the virtual on* hooks below are empty, so
/// a bare Unit changes state and numbers but plays no attack or death effect of its own.
/// </summary>
public class Unit : MonoBehaviour {
    public enum BombPath {
	    none,
	    line, //直线
	    parabole, //抛物线
	    missle,//导弹
	    turnloop, //回旋
    }
    
    public delegate void CallBack();

    //攻击目标类型
    public enum TargetType {
        single=1,//单体
        singleback = 2,//单体(背排)
        front = 3,//前排
        back = 4,//背排
        line = 5,//贯穿
        random1 = 12,//随机1人
        random2 = 14,//随机2人
        random3 = 6,//随机3人
        highhp = 13,//生命最高1人
        lowhp = 7,//生命最低1人
        singleandneighbor = 8,//主攻目标和相邻的
        singleandrandom = 9,//主攻目标和随机1人
        highenergy3 = 10,//怒气最高3人
        enemyall = 11,//全体
        //属性作用目标
        self = 51,//自己
        /// <summary>
        /// Members from here on take implicit values counting up from self = 51, so friendrandom1
        /// is 52 and frienddeadone is 58; only hittarget, hittargetornew and selfadd break the
        /// sequence.
        /// </summary>
        friendrandom1,//随机1人
        friendrandom2,//随机2人
        friendrandom3,//随机3人
        friendlowhp,//生命最低1人
        friendhplow60p,//血量低于60%
        friendall,//全体
        frienddeadone,//死亡的一个人
        hittarget=88, //受击目标,它的特性是攻击谁就是谁
        hittargetornew = 89,
        selfadd = 99,
    }

    //巨舰类型
    public enum UnitType {
        none,
        tank,//巡洋坦克
        artillery,//重炮战车
        rockcar,//火箭车
        armoredcar,//装甲车
        copter,//直升机
        bigcannon,//巨炮
        bunker,//碉堡
        fantan, //坦克(forces)
        warship,//战舰
    }
    
    //状态定义
    public enum UnitState {
	    stand,//站立
	    move,//行走
	    fire,//攻击开炮
	    attack,//被攻击
	    dead,//死亡
	    /// <summary>
	    /// nothing is the starting value of state, and dead() treats it as a special case: a unit
	    /// that is already dead runs onDeath again only when dead is called with this value.
	    /// </summary>
	    nothing,//无状态
    }

    /// <summary>
    /// Clip names looked up on anim. move and onMoveEnd play run or stop only when the clip exists,
    /// but hit plays wound with no such check.
    /// </summary>
    public static string anim_stand  = "stand";
	public static string anim_run    = "run";
	public static string anim_wound  = "wound";
	public static string anim_attack = "attack";
    public static string anim_stop   = "stop";
	        
    /// <summary>
    /// Also seeds the track ids in addTankTrack (id * 10 + 1 and + 2) and is the key passed to the
    /// Lua lookup when a unit is revived.
    /// </summary>
    public int      id;
    public int      site;
    /// <summary>
    /// Current hp. It is never worked out here: fire, hit, dealFightEndEffect and
    /// doShowEffectNumber each overwrite it from the incoming record, and dead() forces it to 0.
    /// </summary>
    public long     heath;
    public int      anger;
    /// <summary>
    /// Stays nothing until enter() sets stand. move() sets move (bunkers skip that), fire paths set
    /// fire, and dead() stores whatever state it receives.
    /// </summary>
    public UnitState state = UnitState.nothing;
    public UnitType type = UnitType.none;
    
    public bool           isPet = false;
    /// <summary>
    /// Side flag. It picks whether battle directions are flipped, which cut-in id is used (+1 or
    /// +2), whether the map speed scale applies while moving, and which tip marker showRedTips
    /// places.
    /// </summary>
    public bool           isAttack;
    /// <summary>
    /// Cleared only inside dead() and set again by enter() and revive(); hit and hitDelay return
    /// early when it is false, so late hits on a dead unit are dropped.
    /// </summary>
    public bool           isAlive = true;

    public bool isPlayerRole;
    /// <summary>
    /// Divisor for the hp bar percentage in heath*100/maxHp. The math is integer, so with heath 450
    /// and maxHp 1000 the bar gets 45, and a maxHp of 0 would throw DivideByZeroException.
    /// </summary>
    public long maxHp;//最大血量
    public int  initAnger;//初始怒气
    public string       unit_name;
    
    public int flag;//enemy flag

    public int  enterTime;
    public bool isAllies;
    
    /// <summary>
    /// move() hands it the waypoint index range and onMoveEnd as a completion callback; dead()
    /// clears its m_Target.
    /// </summary>
    public TankMoveAI        moveAIScript;
    public WaypointCircuit   waypoint;
    public int               moveStartIndex;
    public int               moveEndIndex;
    public Transform         moveFollowTarget;

    /// <summary>
    /// Latch so BattleControl.onPlayerEnter fires only once per approach; revive() clears it so the
    /// next approach reports again.
    /// </summary>
    public bool isPlayerEnter = false;

    /// <summary>
    /// Tested through Unity's object-to-bool conversion, so a destroyed bar counts as absent.
    /// </summary>
    public NodeHpBar   _scriptHPBar;
    public TankTrail   _tankTrail;
    /// <summary>
    /// Not assigned in this class; each use checks it for null first, so units without an engine
    /// sound just move silently.
    /// </summary>
    protected AudioSource soundTankMove;
    
    public Transform unitModel;
    public TrailRenderer[] trails;
    
    protected GameObject _tankLayer;
    protected GameObject _mainCamera;
    protected GameObject _root2D;
    protected GameObject _UICamera;
    protected GameObject _cutIn;
    /// <summary>
    /// Only released by destoryObject.
    /// </summary>
    protected GameObject effectDead = null;
    /// <summary>
    /// Instanced from the Common_Smok prefab as a child in Awake and kept disabled until the first
    /// move() turns it on.
    /// </summary>
    protected GameObject effectSmoke;

    public Animation anim;

    /// <summary>
    /// Child particle systems of effectSmoke, collected once in Awake so startSmoke and stopSmoke
    /// need no lookups.
    /// </summary>
    private ParticleSystem[] particles;

    /// <summary>
    /// Per-unit factor in the move speed formula in move(), applied together with the static
    /// fightMoveSpeedScale.
    /// </summary>
    public float speedUp =1.0f;
    
    public float turnSpeed = 10.0f;
    
    public float moveSpeed = 10.0f;
    
    public float explosionPer = 30;

    public GameObject shadow;

    /// <summary>
    /// Where moveLogic measures the 30-unit approach distance from, and the base point that
    /// prepareFire offsets.
    /// </summary>
    public Vector3 standPosition;
    public Vector3 startPosition;
    
    /// <summary>
    /// Set by prepareFire to standPosition moved by a random amount between -2 and 2 along the
    /// fight direction.
    /// </summary>
    protected Vector3 wantFirePosition;

    /// <summary>
    /// The current attack step, set through setOnceData. fire, dealDot, nextOnceWithDelay, the
    /// cut-in coroutines and every super skill script read it.
    /// </summary>
    protected OnceData _once;
    public   UnitData  _unitData;
    
    /// <summary>
    /// Shown damage or heal values at or above this (1,000,000) are shortened to tens of thousands
    /// with a W suffix.
    /// </summary>
    public static int   maxDamageValue = 1000*1000;
    /// <summary>
    /// Static and shared by all units: multiplies the delay given to nextOnceWithDelay, unless the
    /// next attacker is a pet.
    /// </summary>
    public static float nextOnceTimeScale = 0.1f;
    public static float fightMoveSpeedScale = 1.0f;
    /// <summary>
    /// Static divisor for the cut-in waits; at 2.0 the 0.8 s wait in doShowSkill becomes 0.4 s.
    /// </summary>
    public static float bombFlySpeedScale = 1.0f;
     
    /// <summary>
    /// Each effect array is used as a stack with its length field as top; the clear methods hide
    /// the objects and reset the length to 0 without nulling slots. The arrays are never resized,
    /// so more entries than their size before a clear throw IndexOutOfRangeException.
    /// </summary>
    private int             _superEffectLength;
    private GameObject[]    _superEffectList;
    protected int           _fireEffectLength;
    protected GameObject[]  _fireEffectList;
    protected int           _selectEffectLength;
    protected GameObject[]  _selectEffectList;
    protected int           _tipEffectLength;
    protected GameObject[]  _tipEffectList;
    protected SkillEffectPool _fightEffectManager;
    protected BombManager _bombManager;

    /// <summary>
    /// Looks up the shared scene objects by path (Game/Tanks, UIRoot2D and its Camera,
    /// Game/EffectPool, Game/BombPool), so those must exist when a unit is created. The buff
    /// dictionaries are also created here, so buff and death methods only work after Awake has run.
    /// </summary>
    private void Awake() {
        _transform = transform;
        buffList          = new Dictionary<int, Transform>();
        countList         = new Dictionary<int, int>();
        _tankLayer        = GameObject.Find("Game/Tanks");
        _mainCamera       = BattleControl.GetInstance().mainCamera;
        _root2D           = GameObject.Find("UIRoot2D").gameObject;
        _UICamera          = _root2D.transform.FindChild("Camera").gameObject;
        _superEffectList  = new GameObject[10];
        _superEffectLength  = 0;
        _fireEffectList     = new GameObject[20];
        _fireEffectLength   = 0;
        _selectEffectList   = new GameObject[10];
        _selectEffectLength = 0;
        _tipEffectList      = new GameObject[10];
        _tipEffectLength    = 0;
        _fightEffectManager = GameObject.Find("Game/EffectPool").GetComponent<SkillEffectPool>();
        _bombManager        = GameObject.Find("Game/BombPool").GetComponent<BombManager>();
        
        GameObject effect = PrefabPool.GetInstance().GetPrefab("Effect/Battle/Common_Smok");
        // NGUITools.AddChild parents the smoke to this unit, so it follows the unit while moving.
        effectSmoke = NGUITools.AddChild(gameObject,effect);
        effectSmoke.SetActive(false);
        particles = effectSmoke.GetComponentsInChildren<ParticleSystem>();
    }
    
    /// <summary>
    /// Maps a show-effect type to its one pooled buff icon; always changed together with countList
    /// so the two hold the same keys.
    /// </summary>
    public Dictionary<int, Transform> buffList{ 
        get; 
        private set; 
    }
 
    /// <summary>
    /// Reference count per show-effect type: extra applications of an effect already shown raise
    /// the count instead of adding a second icon, and the icon goes back to the pool when the count
    /// drops to 0.
    /// </summary>
    public Dictionary<int, int> countList{ 
        get; 
        private set; 
    }
    /// <summary>
    /// Cached in Awake so the rest of the class avoids repeated transform lookups.
    /// </summary>
    public Transform _transform{
        get; 
        private set;
    }
 
    /// <summary>
    /// protected set, so only this class or subclasses assign it; skillHitPoint falls back to the
    /// root transform while it is null.
    /// </summary>
    public Transform hitPoint {
        get;
        protected set;
    }
    public Transform rootPoint {
        get;
        protected set;
    }
    
    /// <summary>
    /// Anchor for every floating number shown above this unit, and the tip position used for pet
    /// attacks in showRedTips.
    /// </summary>
    public Transform BloodPoint{
        get;
        protected set;
    }
    
    /// <summary>
    /// Never null as long as _transform is set; the setter ignores its value.
    /// </summary>
    public Transform skillHitPoint{
        get { return hitPoint != null ? hitPoint : this._transform; } 
        set { } 
    }

    // Use this for initialization
    private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
        // Pets skip the approach check because they never take part in the waypoint entry.
        if (!isPet) {
            moveLogic();
        }
		onUpdate();
        // Runs every frame so an active skill cut-in keeps tracking the unit on screen; it does
        // nothing while _cutIn is null.
        updateSkillCutInPos();
	}

    public virtual void onLoad(){
		
    }
    
	/// <summary>
	/// 每帧更新，在这里可以处理血条，飘血等显示
	/// </summary>
	protected virtual void onUpdate() {
        
    }
	
	/// <summary>
	/// 移动
	/// </summary>
	protected virtual void onMove() {
        
    }
	
	/// <summary>
	/// 准备攻击，走到指定位置停止运动的时候，这里可以处理攻击效果，例如漩涡，屏幕抖动等
	/// </summary>
	protected virtual void onPrepare() {
        
    }
	
	/// <summary>
	/// 开火，发射炮弹效果
	/// </summary>
	protected virtual void onFire() {
        
    }
    
	/// <summary>
	/// 炮弹打击命中目标效果（根据不同的行为调用，例如开炮的时候，第一次打击隐藏时间长，穿透结束的时候隐藏时间短）
	/// </summary>
	protected virtual void onHit() {
        
    }
	
	/// <summary>
	/// 死亡效果，例如死亡爆炸等效果
	/// </summary>
	protected virtual void onDeath(UnitState state) {
        
    }
	
	/// <summary>
	/// 复活效果
	/// </summary>
	protected virtual void onRevive() {
        
    }
	
	/// <summary>
	/// 出现
	/// </summary>
	protected virtual void onEnter() {
        
    }
	
	/// <summary>
	/// 出现完成
	/// </summary>
	protected virtual void onEnterFinish() {
		
    }
    
    /// <summary>
    /// Destroys effectDead if one is held and clears the reference, so a second call does nothing.
    /// </summary>
    public void destoryObject(){
	    if (effectDead != null) {
		    UnityEngine.Object.Destroy(effectDead);
		    effectDead = null;
	    }
    }
    
    /// <summary>
    /// 当前刷新出身出现
    /// </summary>
    public void enter() {
		// Marks the unit alive and standing before onEnter, so subclass enter effects see a live
		// unit.
		isAlive = true;
		state = UnitState.stand;
		onEnter();
	}

    /// <summary>
    /// 当前站立
    /// </summary>
	public void stand() {
        state = UnitState.stand;
    }

    /// <summary>
    /// 当前移动状态
    /// </summary>
	public void move() {
        // Pets skip the whole waypoint move, but onMove still runs for them at the end.
        if (!isPet) {
	        // Bunkers jump straight to the end waypoint and finish at once, so onMoveEnd (and with
	        // it BattleControl.onEnter) runs before onMove does.
	        if (type == UnitType.bunker) { //碉堡是特殊
		        var pos = waypoint.Waypoints[moveEndIndex].position;
		        _transform.position = pos;
		        onMoveEnd();
	        } else {
		        state = UnitState.move;
		        if (soundTankMove != null && !soundTankMove.isPlaying) {
			        soundTankMove.Play();
		        }

		        if (null != anim && !anim.IsPlaying(anim_run) && null != anim.GetClip(anim_run)){
			        anim.Play(anim_run);
		        }
            
		        if (effectSmoke != null) {
			        effectSmoke.SetActive(true);
			        startSmoke();
		        }
            
		        // Clearing the trails stops a long streak from the unit's old spot to its new
		        // start.
		        if (trails != null) {
			        for (var i = 0; i < trails.Length; i++) {
				        var trail = trails[i];
				        trail.Clear();
			        }
		        }
		        
		        // Only the non-attacking side uses the per-fight speed scale; fightIndex is
		        // 1-based, so fight 1 reads entry 0. For example, a scale of 1.5 with speedUp and
		        // fightMoveSpeedScale at 1 gives a speed of 20 * 1.5 = 30.
		        float timeScale = 1.0f;
		        if (!isAttack) {
		        	timeScale = BattleControl.GetInstance().battleSpeedScale[BattleControl.GetInstance().fightIndex-1];
		        }
		        else {
			        timeScale = 1.0f;
		        }
		        // onMoveEnd is passed as the completion callback, so the entry sequence goes on
		        // when the move AI reaches moveEndIndex.
		        moveAIScript.Move(moveStartIndex, moveEndIndex, waypoint, 20.0f * timeScale * speedUp * fightMoveSpeedScale, onMoveEnd);
	        }
        }
        onMove();
    }

    



	
	/// <summary>
    /// 站到指定位置
    /// </summary>
    private void onMoveEnd() {
	    // Ends the entry: stand, stop the engine sound, play the stop clip, stop smoke emission
	    // (the smoke object stays active), then show the hp bar and report to
	    // BattleControl.onEnter.
	    stand();
		if (soundTankMove != null && soundTankMove.isPlaying) {
			soundTankMove.Stop();
		}

		if (null != anim && !anim.IsPlaying(anim_stop) && null != anim.GetClip(anim_stop)) {
			anim.Play(anim_stop);
		}
		
		if (effectSmoke != null) {
			stopSmoke();
		}
		enterFinish();
		BattleControl.GetInstance().onEnter(this);
    }
	
	/// <summary>
    /// 准备攻击
    /// </summary>
	public void prepare() {
        // Only forwards to the onPrepare hook; it changes no state.
        onPrepare();
    }
    
    /// <summary>
    /// 准备攻击
    /// </summary>
	public void prepareFire() {
		// For a non-pet, damage-over-time results are shown first and fire() is reached from the
		// end of dealDot; a pet fires at once.
		if (!isPet) {
			float delta = 2.0f;
			Vector3 dir  = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex-1];
			if (!isAttack) {
				dir = -dir;
			}
			// The fight direction is flipped for the non-attacking side, so the offset runs along
			// that unit's own facing.
			wantFirePosition = standPosition + dir.normalized * UnityEngine.Random.Range(-1.0f*delta,delta);
			StartCoroutine(dealDot());
		}
		else {
			fire();
		}
	}

    /// <summary>
    /// 当前攻击
    /// </summary>
	public void fire() {
		// Opens a new total-damage count in BattleControl; hit adds to it and nextOnceWithDelay
		// shows it.
		BattleControl.GetInstance().beginTotalDamage();
		if (!isPet) {
			// The bar's anger comes from beforeAttackAnger here, while anger keeps the
			// after-attack value; dealFightEndEffect sets the bar to the final anger at the end of
			// the step.
			heath = _once.hp;
			anger = _once.anger;
			if (_scriptHPBar) {
				_scriptHPBar.setHp(heath*100/maxHp);
				_scriptHPBar.setMp(_once.beforeAttackAnger);
			}
			removeBuff(_once.removeList);
			effectSelected();
			
			// Order of checks: an assisted attack goes first, then a skill id ending in 1 gets the
			// red tips and a cut-in before onFire, and anything else fires at once. With no hits
			// the step ends after a 0.5 s base delay.
			if (_once.hitList.Length > 0) {
				if (_once.assistAttackId > 0) {
					onSuperFire();
				}
				else if (_once.skillId%10 == 1) {
					showRedTips();
					StartCoroutine(doShowSkill());
				}
				else {
					state = UnitState.fire;
					onFire();
				}
			}
			else {
				StartCoroutine(nextOnceWithDelay(0.5f));
			}
		}
		else {
			// Pets skip the bar, buff and selection updates and the cut-in branches.
			if (_once.hitList.Length > 0) {
				state = UnitState.fire;
				onFire();
			}
			else { //Assistant的飞机
				FightModule.GetInstance().nextOnce();
			}
		}
    }

    /// <summary>
    /// 中毒攻击
    /// </summary>
    private IEnumerator dealDot() {
        // One entry is handled every 0.2 s whether or not its type shows a number, so three
        // entries wait 0.6 s before the unit fires. Types 6, 8 and 15 use the damage number pool
        // and type 16 uses the health pool.
        for (int index=0; index<_once.damageList.Length; index++) {
            var info = _once.damageList[index];
            if (info.type == 6 || info.type == 8 || info.type == 15) {
                var damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.damage).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "AB-" + info.value;
                script._type = NodeFightDamageNum.TextType.Normal;
                script.restart();
            }
            else if (info.type == 16) {
                var damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.health).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "AB+" + info.value;
                script._type = NodeFightDamageNum.TextType.Normal;
                script.restart();
            }
            yield return new WaitForSeconds(0.2f);
        }
        // If the unit had no hp left before its attack, it dies here and the turn moves on without
        // firing; otherwise the normal fire() path runs.
        if (_once.beforeAttackHp <= 0) {
			heath = 0;
			dead(UnitState.dead);
			FightModule.GetInstance().nextOnce();
		}
        else {
			fire();
		}
    }

    /// <summary>
    /// Entries in otherList with effectType 18 bring a unit back: its UnitData is fetched from Lua
    /// and passed to BattleControl.reviveUnit.
    /// </summary>
    private void dealFightEndRevive() {
	    for (int index=0; index<_once.otherList.Length; index++) {
		    var targetData = _once.otherList[index];
		    var targetUnit = BattleControl.GetInstance().getUnitById(targetData.targetId);
		    if (targetData.effectType == 18) {
			    
			    var luaFunc = LuaScriptMgr.Instance.GetLuaFunction("getUnitDataById");
			    // BeginPCall records the Lua stack top, the unit id is pushed as the single
			    // argument, and the result at index -1 is read as a Battle.UnitData before
			    // EndPCall restores the stack.
			    int top = luaFunc.BeginPCall();
			    var ptr = luaFunc.GetLuaState();
			    LuaScriptMgr.Push(ptr, targetUnit.id);
			    luaFunc.PCall(top, 1);
			    var data = LuaScriptMgr.GetNetObjectSelf(ptr, -1, "Battle.UnitData") as UnitData;
			    luaFunc.EndPCall(top);
			    BattleControl.GetInstance().reviveUnit(data);
		    }
	    }
    }
    
    /// <summary>
    /// Started from nextOnceWithDelay without being awaited, so it runs alongside the turn-advance
    /// delay: final hp and anger first, then after 0.2 s the buff and effect updates on each
    /// otherList target, then death if the step left this unit dead.
    /// </summary>
    IEnumerator dealFightEndEffect() {
        if (_scriptHPBar) {
            _scriptHPBar.setMp(_once.anger);
        }
        //这里有吸血效果
        if (_once.suckValue > 0) {
	        var damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.health).gameObject;
            var script = damageNum.GetComponent<NodeFightDamageNum>();
            script._fightCamera = _mainCamera.GetComponent<Camera>();
            script._targetTransform = BloodPoint;
            script._text = "+" + _once.suckValue;
            script.restart();
        }

        heath = _once.hp;
        anger = _once.anger;
        
        if (_scriptHPBar) {
            _scriptHPBar.setHp(heath*100/maxHp);
            _scriptHPBar.setMp(anger);
        }
        
        yield return new WaitForSeconds(0.2f);
        for (int index=0; index<_once.otherList.Length; index++) {
            var targetData = _once.otherList[index];
            var targetUnit = BattleControl.GetInstance().getUnitById(targetData.targetId);
            targetUnit.addAndRemoveBuff(targetData);
            targetUnit.showEffectNumber(targetData);
        }
        // Death is applied after the other targets are updated, so their effects still show even
        // when this unit dies at the end of its own attack.
        if (!_once.isAlive) {
            heath = 0;
            dead(UnitState.dead);
        }
    }
    
    /// <summary>
    /// buff移除
    /// </summary>
    private void removeBuff(BuffRemoveInfo[] removeList) {
        // Removals for types with no icon are ignored. A removal lowers the count, and when it
        // reaches 0 the icon returns to BuffPool and both map entries go. For example, a type
        // applied twice and then removed once keeps its icon with a count of 1.
        for (int index=0; index<removeList.Length; index++) {
            var removeData = removeList[index];
            int eType = BuffPool.getShowEffectType(removeData.type);
            if (countList.ContainsKey(eType) && countList[eType] > 0) {
                countList[eType]--;
                if (countList[eType] == 0) {
                    BuffPool.getInstance().destoryBuff(buffList[eType]);
                    buffList.Remove(eType);
                    countList.Remove(eType);
                }
            }
        }
    }
    
    public void onSuperFire() {
        showRedTips();
        clearSuperEffect();
        var assistUnit = BattleControl.GetInstance().getUnitById(_once.assistAttackId);
        var assistUnit2 = BattleControl.GetInstance().getUnitById(_once.assistAttackId2);
        if (assistUnit != null) {
            assistEffect(assistUnit,assistUnit2);
        }
        else {
            state = UnitState.fire;
            onFire();
        }
    }
    
    /// <summary>
    /// Both guards are checked before the delay starts; hit checks them again, because the fight
    /// may end or the unit may die while the delay runs.
    /// </summary>
    public void hitDelay(TargetData targetData,int index=0,int total=1,float delay=0) {
        if (!BattleControl.GetInstance().isFighting) {
            return;
        }
        if (!isAlive) {
			return;
        }
	    StartCoroutine(doHitDelay(targetData, index, total, delay));
    }

    protected IEnumerator doHitDelay(TargetData targetData,int index,int total,float delay) {
        yield return new WaitForSeconds(delay);
        hit(targetData, index, total);
        yield return null;
    }
	
	/// <summary>
	/// A multi-hit attack calls this once per hit with index from 0 to total-1. Buffs and effect
	/// numbers are shown only on the first hit, heal-back and counter numbers only on the last, and
	/// the damage number on every hit.
	/// </summary>
	public void hit(TargetData targetData,int index=0,int total=1) {
        if (!BattleControl.GetInstance().isFighting) {
            return;
        }
		//重复修正
		if (!isAlive) {
			return;
		}
        // hp and anger are replaced from the record, not reduced, so hits arriving out of order
        // still leave the last record's values.
        heath = targetData.hp;
        anger = targetData.anger;
        
        if (_scriptHPBar) {
            _scriptHPBar.setHp(heath*100/maxHp);
            _scriptHPBar.setMp(targetData.anger);
        }
		
        if (index == 0) {
            addAndRemoveBuff(targetData);
        } 
        
        //回血不会吸血
        if (index == total-1 && isAlive) {
            if (targetData.revertHpValue > 0) {
                StartCoroutine(showRevertHp(targetData));
            }
            if (targetData.backHitValue > 0) {
                StartCoroutine(showBackHit(targetData));
            }
        }
        
        showDamageNumber(targetData,total);
        if (index == 0) {
            showEffectNumber(targetData);
        }
        
        if (targetData.effectType == 1) {//伤害数字
	        // The damage is split evenly over the hits and rounded up: a value of 1000 over 3 hits
	        // adds 334 each time, 1002 in all.
	        BattleControl.GetInstance().addTotalDamage(Mathf.CeilToInt((float)targetData.value/total));
        }
        
        if (targetData.effectType == 1) {
            if (!targetData.isDodge) {
                // A dodged hit skips the wound clip but onHit still runs.
                anim.Play(Unit.anim_wound);
            }
            onHit();
        }
        if (heath <= 0) {
            dead(UnitState.dead);
        }
    }
    
    /// <summary>
    /// Waits 0.4 s so the heal number does not overlap the damage number from the same hit.
    /// </summary>
    IEnumerator showRevertHp(TargetData targetData) {
        yield return new WaitForSeconds(0.4f);
        var damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.health).gameObject;
        var script = damageNum.GetComponent<NodeFightDamageNum>();
        script._fightCamera = _mainCamera.GetComponent<Camera>();
        script._targetTransform = BloodPoint;
        script._text = "+"+targetData.revertHpValue;
        script.restart();
    }
	
	/// <summary>
    /// 反击回血
    /// </summary>
	IEnumerator showBackHit(TargetData targetData) {
		yield return new WaitForSeconds(0.4f);
		Unit attackUnit = BattleControl.GetInstance().getUnitById(targetData.attackId);
		var damageNum   = UIPool.getInstance().getBattleNumber(UIPool.Type.damage).gameObject;
		var script      = damageNum.GetComponent<NodeFightDamageNum>();
		script._fightCamera     = _mainCamera.GetComponent<Camera>();
		script._targetTransform = attackUnit.BloodPoint;
		script._text            = "-"+targetData.backHitValue;
		script._type            = NodeFightDamageNum.TextType.Normal;
		script.restart();
	}
	
	/// <summary>
    /// 增加和移除buff状态
    /// </summary>
    private void addAndRemoveBuff(TargetData targetData) {
        // Each hit entry either raises the count of an icon already shown or takes a new icon from
        // BuffPool placed at this unit's origin. If the pool returns null, nothing is recorded, so
        // later removals of that type are ignored. The entry's own remove list is processed even
        // for the skipped types 1 and 2.
        for (int i = 0; i < targetData.hitList.Length; i++) {
            HitData info = targetData.hitList[i];
            int showEffectType = BuffPool.getShowEffectType(info.type);
            if (showEffectType != 1 && showEffectType != 2) {//暴击和闪避的状态信息无效
                if (countList.ContainsKey(showEffectType) && countList[showEffectType] > 0) {
                    countList[showEffectType]++;
                }
                else{
                    Transform buff = BuffPool.getInstance().getBuff((BuffPool.Type)showEffectType);
                    if (buff != null) {
                        buff.parent = this._transform;
                        buff.localPosition = new Vector3(0,0,0);
                        buff.localScale = new Vector3(1,1,1);
                        buffList.Add(showEffectType, buff);
                        countList.Add(showEffectType, 1);
                    }
                }
            }
            removeBuff(info.buffRemoveList);
        }
    }
    
    /// <summary>
    /// 当前死亡（一级死亡表示不爆炸，二级死亡表示爆炸死亡）
    /// </summary>
	public void dead(UnitState state) {
        // state, hidden body, cleared buffs and heath = 0 are applied on every call; the one-time
        // part (bar hidden, move target cleared, onDeath) runs only on the first call while still
        // alive.
        this.state = state;
        setBodyVisible(false);
        clearBuffEffect();
        heath = 0;
		if (isAlive) {
            isAlive = false;
			if (this._scriptHPBar != null) {
				this._scriptHPBar.gameObject.SetActive(false);
			}
			if (moveAIScript != null) {
				moveAIScript.m_Target = null;
			}
	        onDeath(state);
        }
		else {
			// A repeat call on a dead unit runs onDeath again only when passed UnitState.nothing.
			if (state == UnitState.nothing) {
				onDeath(state);
			}
		}
    }

    /// <summary>
    /// 当前复活
    /// </summary>
	public void revive() {
	    // Restores full hp and the starting anger but leaves the hp bar hidden; enterFinish or
	    // doRevive shows it again.
	    state = UnitState.stand;
		isAlive = true;
        setBodyVisible(true);
        heath = maxHp;
		anger = initAnger;
		if (this._scriptHPBar != null) {
			this._scriptHPBar.gameObject.SetActive(false);
            _scriptHPBar.setHp(100);
            _scriptHPBar.setMp(anger);
		}
		// Cleared so the next approach can report onPlayerEnter again.
		isPlayerEnter = false;
		clearBuffEffect();
		onRevive();
	}
	
    /// <summary>
    /// 清除buff效果
    /// </summary>
    private void clearBuffEffect() {
        // Every icon goes back to BuffPool before both maps are emptied, so no counts are left
        // behind.
        foreach (var buff in buffList.Values) {
            BuffPool.getInstance().destoryBuff(buff);
        }
        buffList.Clear();
        countList.Clear();
    }
    
    /// <summary>
    /// 进入指定位置完成
    /// </summary>
    protected void enterFinish() {
		if (this._scriptHPBar != null) {
			this._scriptHPBar.gameObject.SetActive(true);
		}
		onEnterFinish();
	}

    /// <summary>
    /// Has to be called before prepareFire, fire or nextOnce, since all of them read _once.
    /// </summary>
    public void setOnceData(OnceData once) {
        this._once = once;
    }

    protected void onFireEnd() {
        
    }

    /// <summary>
    /// Unlike revive() alone, this takes hp from the data and shows the bar at once. For example,
    /// data.hp 300 with maxHp 1200 gives a 25% bar.
    /// </summary>
    public void doRevive(UnitData data) {
        revive();
        this.heath = data.hp;
        if (this._scriptHPBar != null) {
            this._scriptHPBar.gameObject.SetActive(true);
            _scriptHPBar.setHp(heath*100/maxHp);
            _scriptHPBar.setMp(anger);
        }
    }
	
	/// <summary>
    /// 被选中
    /// </summary>
	protected void effectSelected() {
        // Recorded in _selectEffectList so clearSelectEffect hides it when the step ends.
        var effc = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.unit_select1).gameObject;
        effc.transform.position = this._transform.position;
        effc.transform.rotation = this._transform.rotation;
        _selectEffectList[_selectEffectLength] = effc;
        _selectEffectLength++;
    }

    /// <summary>
    /// 进入盟军
    /// </summary>
    protected void moveLogic() {
        //玩家进入
        if (state == UnitState.move) {
            // Fires BattleControl.onPlayerEnter once when a player unit comes within 30 units of
            // its stand position while moving.
            Vector3 dis = standPosition - transform.position;
            if (!isPlayerEnter && isPlayerRole && dis.magnitude <= 30) {
                isPlayerEnter = true;
                BattleControl.GetInstance().onPlayerEnter();
            }
        }
    }
    
    /// <summary>
    /// 多久后单次攻击完成
    /// </summary>
    public void nextOnce(float delay) {
        StartCoroutine(nextOnceWithDelay(delay));
    }
    
    /// <summary>
    /// 多久后单次攻击完成
    /// </summary>
    protected IEnumerator nextOnceWithDelay(float delay) {
        // Tip and selection markers are cleared before the delay so they do not stay on screen
        // during the pause.
        clearSelectEffect();
        clearTipEffect();
        
        BattleControl.GetInstance().showTotalDmage();
		// Revives run before the end-of-step effects start, so revived units are back when buffs
		// are applied to them.
		dealFightEndRevive();
        StartCoroutine(dealFightEndEffect());
        
        Unit nextUnit = BattleControl.GetInstance().getUnitById(_once.nextAttackId);
        // When the next attacker is a pet, the delay passed in is replaced by 0.1 s; otherwise it
        // is scaled by nextOnceTimeScale. _once.delay is then added in both cases: 0.5 s scaled by
        // 0.1 gives 0.05 s, plus an _once.delay of 1.0 gives 1.05 s.
        if(nextUnit != null && nextUnit.isPet){
	        delay = 0.1f;
        }
        else {
            delay *= nextOnceTimeScale;
        }
        delay += _once.delay;
        yield return new WaitForSeconds(delay);
        FightModule.GetInstance().nextOnce();
    }

    /// <summary>
    /// With no callback, the unit fires once the cut-in has shown for 0.8/bombFlySpeedScale s; the
    /// cut-in then stays 0.4 s more before going back to the pool.
    /// </summary>
    protected IEnumerator doShowSkill(CallBack callback=null) {
        yield return new WaitForSeconds(0.1f);
        _cutIn = UIPool.getInstance().getBattleNumber(UIPool.Type.cutinskill).gameObject;
        _cutIn.transform.localScale = new Vector3(1,1,1);
        var skillname = _cutIn.transform.Find("Panel1/skill_wenzi").gameObject.GetComponent<UISprite>();
        string spriteName = string.Empty + _once.skillPic;
        // The skill title sprite changes only if the atlas has a sprite with that name; otherwise
        // the cut-in keeps its current sprite.
        if (skillname.atlas.GetSprite(spriteName) != null) {
            skillname.spriteName = spriteName;
        }
        updateSkillCutInPos();
        
        yield return new WaitForSeconds(0.8f/bombFlySpeedScale);
        if (callback != null) {
            callback.Invoke();
        }
        else {
            state = UnitState.fire;
            onFire();
        }
        yield return new WaitForSeconds(0.4f);
        UIPool.getInstance().destoryBattleNumber(_cutIn.transform);
        // Clearing _cutIn stops the per-frame position update in Update.
        _cutIn = null;
        yield return null;
    }

    /// <summary>
    /// 更新技能特写位置
    /// </summary>
    private void updateSkillCutInPos() {
        if (_cutIn != null) {
            Camera    NGUICamera  = _UICamera.GetComponent<Camera>();
            Camera    sceneCamera = _mainCamera.GetComponent<Camera>();
            UIRoot    uIRoot      = _root2D.GetComponent<UIRoot>();
            // Projects the unit's world position through the scene camera into the NGUI root's
            // local space, so the cut-in follows the unit on screen.
            _cutIn.transform.localPosition = XTool.getScreenPosFromWorld(uIRoot, NGUICamera, sceneCamera, _transform);
        }
    }
    
    IEnumerator doShowCutIn() {
        //播放cutin背景音效
	    var sound       = _transform.gameObject.AddComponent<AudioSource>();
	    sound.clip   = AudioClipManager.getInstance().soundCutin;
	    sound.loop   = false;
	    sound.playOnAwake = false;
	    sound.volume = 0.5f;
	    sound.Play ();
        yield return new WaitForSeconds(1/bombFlySpeedScale);
        Transform cutIn = null;
        // The cut-in id is superSkillType * 10 plus 1 for the attacking side or 2 for the other
        // side, so type 104 asks for 1041 or 1042. When that is missing, 1001 or 1002 is used
        // instead.
        if (isAttack) {
            cutIn = UIPool.getInstance().getLod(_once.superSkillType * 10 + 1);
        }
        else{
            cutIn = UIPool.getInstance().getLod(_once.superSkillType * 10 + 2);
        }
        if (cutIn == null) {
            if (isAttack) {
                cutIn = UIPool.getInstance().getLod(1001);
            }
            else{
                cutIn = UIPool.getInstance().getLod(1002);
            }
        }
        cutIn.transform.localScale = new Vector3(1,1,1);
        yield return new WaitForSeconds(0.5f/bombFlySpeedScale);
        // Only a skill with skillEffectType 0 fires from here; for other types the super skill
        // component added by assistEffect is responsible for the attack.
        if (_once.skillEffectType == 0) {
            state = UnitState.fire;
            onFire();
        }
        yield return new WaitForSeconds(0.5f);
        UIPool.getInstance().destoryBattleNumber(cutIn);
	    UnityEngine.Object.Destroy(sound);
        yield return null;
    }
    
    /// <summary>
    /// 协同攻击
    /// </summary>
    public void assistEffect(Unit assistUnit,Unit assistUnit2) {
        // Shows selection rings on the attacker and each assisting unit, linked by line effects,
        // then starts the cut-in and, for skillEffectType above 0, the matching super skill
        // script.
        Vector3 forwardVec = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex-1];
        if (!isAttack) {
            forwardVec = -forwardVec;
        }
        GameObject effc11 = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.unit_select2).gameObject;
        effc11.transform.position = this._transform.position;
        effc11.transform.rotation = this._transform.rotation;
        Utilities.setSortLayer(effc11, "BattleHp");
        _selectEffectList[_selectEffectLength] = effc11;
        _selectEffectLength++;
        //第一个目标
        GameObject effc12 = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.unit_select2).gameObject;
        effc12.transform.position = assistUnit._transform.position;
        effc12.transform.rotation = assistUnit._transform.rotation;
        Utilities.setSortLayer(effc12, "BattleHp");
        _selectEffectList[_selectEffectLength] = effc12;
        _selectEffectLength++;
        
        // The line sits halfway between the two units, points along their offset, and is stretched
        // on z by distance/14, so units 28 apart give a scale of 2.
        Vector3 midpoint = (this._transform.position + assistUnit._transform.position)/2;
        Vector3 diff = this._transform.position - assistUnit._transform.position;
        float scale = diff.magnitude/14;
        
        GameObject effc13 = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.assist_line).gameObject;
        effc13.transform.position = midpoint;
        effc13.transform.rotation = Quaternion.LookRotation(diff,Vector3.up);
        effc13.transform.localScale = new Vector3(1, 1, scale);
        _selectEffectList[_selectEffectLength] = effc13;
        _selectEffectLength++;
        //第二个目标
        if (assistUnit2 != null) {
            GameObject effc21 = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.unit_select2).gameObject;
            effc21.transform.position = assistUnit2._transform.position;
            effc21.transform.rotation = assistUnit2._transform.rotation;
            Utilities.setSortLayer(effc21, "BattleHp");
            _selectEffectList[_selectEffectLength] = effc21;
            _selectEffectLength++;
            
            Vector3 midpoint1 = (this._transform.position + assistUnit2._transform.position)/2;
            Vector3 diff1 = this._transform.position - assistUnit2._transform.position;
            float scale1 = diff1.magnitude/14;
            
            GameObject effc23 = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.assist_line).gameObject;
            effc23.transform.position = midpoint1;
            effc23.transform.rotation = Quaternion.LookRotation(diff1,Vector3.up);
            effc23.transform.localScale = new Vector3(1, 1, scale1);
            _selectEffectList[_selectEffectLength] = effc23;
            _selectEffectLength++;
        }
        
        StartCoroutine(doShowCutIn());
        // DestroyImmediate removes any SuperSkillBase left from an earlier skill within this
        // frame, before a new skill component is added. A superSkillType not listed below adds no
        // script.
        if(_once.skillEffectType>0) {
            //移除SuperSkillBase脚本
            DestroyImmediate(gameObject.GetComponent<SuperSkillBase>());
            //对应技能处理
	        if (_once.superSkillType == 100) {
		        StartCoroutine(doCommonSuperSkill());
	        }
            //张辽技能炸弹
            else if (_once.superSkillType == 104) {
                StartCoroutine(doHongZhaMore());
            }
            //荀彧小导弹
            else if (_once.superSkillType == 102) {
                StartCoroutine(doHangMuDaoDan());
            }
            //关羽大刀
            else if (_once.superSkillType == 202) {
                StartCoroutine(doDaDaoDan());
            }
            //左慈起疑点
            else if (_once.superSkillType == 301) {
                StartCoroutine(doZYQiYouDian());
            }
            //吕蒙燃烧弹
            else if (_once.superSkillType == 303) {
                StartCoroutine(doLvMeng());
            }
            //曹操彩弹
            else if (_once.superSkillType == 101) {
                StartCoroutine(doCaoCao());
            }
            //左慈小导弹
            else if (_once.superSkillType == 402) {
                StartCoroutine(doZuoCi());
            }
            //司马懿小导弹
            else if (_once.superSkillType == 105) {
                StartCoroutine(doSiMaYi());
            }
            //吕布集束炸弹
            else if (_once.superSkillType == 401) {
                StartCoroutine(doLvBu());
            }
            //庞统小导弹
            else if (_once.superSkillType == 203) {
                StartCoroutine(doPangTong());
            }
            //夏侯惇小导弹
            else if (_once.superSkillType == 103) {
                StartCoroutine(doXiaHouDun());
            }
            //赵云炸弹
            else if (_once.superSkillType == 204) {
                StartCoroutine(doZhaoYun());
            }
            //马超小导弹
            else if (_once.superSkillType == 205) {
                StartCoroutine(doMaChao());
            }
            //太史慈炮弹
            else if (_once.superSkillType == 304) {
                StartCoroutine(doTaiShiCi());
            }
            //鲁肃小导弹
            else if (_once.superSkillType == 305) {
                StartCoroutine(doLuSu());
            }
            //张角小导弹
            else if (_once.superSkillType == 403) {
                StartCoroutine(doZhangJiao());
            }
            //董卓炸弹
            else if (_once.superSkillType == 405) {
                StartCoroutine(doDongZhuo());
            }
            //黄月英炮弹
            else if (_once.superSkillType == 406) {
                StartCoroutine(doHuangYueYing());
            }
            //孙坚成家弹
            else if (_once.superSkillType == 302) {
                StartCoroutine(doSunJian());
            }
            //卢植导弹
            else if (_once.superSkillType == 404) {
                StartCoroutine(daLuZhi());
            }
            //诸葛亮大导弹
            else if (_once.superSkillType == 201) {
                StartCoroutine(daZhuGeLiang());
            }
        }
    }

    ///<summary>
    ///通用头部特效
    ///</summary>
    private IEnumerator doCommonSuperSkill() {
	    // Each of these wrappers adds its skill component to the unit and calls begin with this
	    // unit and the current _once; the component runs the rest of the skill. Most pass two
	    // extra nulls, and the one for type 302 uses the two-argument begin.
	    var script = gameObject.AddComponent<CommonSuperSkill>();
	    script.begin(this, _once, null, null);
	    yield return null;
    }

    /// <summary>
    /// 张辽红爆弹
    /// </summary>
    private IEnumerator doHongZhaMore() {
        var script = gameObject.AddComponent<ZhangLiaoZhaDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 关羽大刀
    /// </summary>
    private IEnumerator doDaDaoDan() {
        var script   = gameObject.AddComponent<GuanYuDaDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 左慈起疑点
    /// </summary>
    private IEnumerator doZYQiYouDian() {
        var script = gameObject.AddComponent<ZYQiYouDian>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 荀彧小导弹
    /// </summary>
    private IEnumerator doHangMuDaoDan() {
        var script = gameObject.AddComponent<XunYuXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 吕蒙成家炸
    /// </summary>
    private IEnumerator doLvMeng() {
        var script = gameObject.AddComponent<LMRanShaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 曹操彩弹
    /// </summary>
    private IEnumerator doCaoCao() {
        var script = gameObject.AddComponent<CCDaZhaDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 【仲】左慈─精密小导弹 
    /// </summary>
    private IEnumerator doZuoCi() {
        var script = gameObject.AddComponent<ZCXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 【仲】司马懿─精密小导弹
    /// </summary>
    private IEnumerator doSiMaYi() {
        var script = gameObject.AddComponent<SMYXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 集束炸弹
    /// </summary>
    private IEnumerator doLvBu() {
        var script = gameObject.AddComponent<LBJiSuZhaDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 精密小导弹
    /// </summary>
    private IEnumerator doPangTong() {
        var script = gameObject.AddComponent<PangTongXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 精密小导弹--夏侯惇
    /// </summary>
    private IEnumerator doXiaHouDun() {
        var script = gameObject.AddComponent<XiaHouDunXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 巨无霸炸弹
    /// </summary>
    private IEnumerator doZhaoYun() {
        var script = gameObject.AddComponent<ZhaoYunZhaDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 精密小导性---马超
    /// </summary>
    private IEnumerator doMaChao() {
        var script = gameObject.AddComponent<MaChaoXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }

    /// <summary>
    /// 太史慈炮弹
    /// </summary>
    private IEnumerator doTaiShiCi() {
        var script   = gameObject.AddComponent<TaiShiCiPaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }

    /// <summary>
    /// 鲁肃导弹
    /// </summary>
    private IEnumerator doLuSu() {
        var script   = gameObject.AddComponent<LuSuXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }

    /// <summary>张角导弹 </summary>
    private IEnumerator doZhangJiao() {
        var script   = gameObject.AddComponent<ZhangJiaoXiaoDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
	/// 董卓炸弹
    /// </summary>
    private IEnumerator doDongZhuo() {
        var script   = gameObject.AddComponent<DongZhuoZhaDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }

    /// <summary>
    /// 黄月英炮弹
    /// </summary>
    private IEnumerator doHuangYueYing() {
        var script   = gameObject.AddComponent<HuangYueYingPaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }

    /// <summary>
    /// ［甄］孙坚战舰专用
    /// </summary>
    private IEnumerator doSunJian() {
        var script   = gameObject.AddComponent<SunJianChuanJiaDan>();
        script.begin(this, _once);
        yield return null;
    }

    /// <summary>
    /// 卢植导弹
    /// </summary>
    private IEnumerator daLuZhi() {
        var script = gameObject.AddComponent<LuZhiDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }
    
    /// <summary>
    /// 诸葛亮大导弹
    /// </summary>
    private IEnumerator daZhuGeLiang() {
        var script = gameObject.AddComponent<ZhuGeLiangDaDaoDan>();
        script.begin(this, _once, null, null);
        yield return null;
    }

    /// <summary>
    /// 显示连击数
    /// </summary>
    public bool showMulDmgNum(int step) {
        // Returns false, showing nothing, when there is no unit data or no factor for this step.
        // The factor is in percent: 200 shows "X 2", and 150 becomes 1.5, whose fractional part
        // switches to the one-decimal format "X 1.5".
        if (_unitData == null||_unitData.dmg_factor.Length <= step){
            return false;
        }
        float dmgFactor = _unitData.dmg_factor[step] / 100.0f;
        string str = string.Format("X {0:D}",Mathf.FloorToInt(dmgFactor));
        if(dmgFactor - Mathf.FloorToInt(dmgFactor) > 0){
            str = string.Format("X {0:F1}",dmgFactor);
        }
        var damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.mulDmg).gameObject;
        var script = damageNum.GetComponent<NodeFightDamageNum>();
        script._fightCamera = _mainCamera.GetComponent<Camera>();
        script._targetTransform = BloodPoint;
        script._text = str;
        script.restart();
        return true;
    }
    
    /// <summary>
    /// 显示宠物加成
    /// </summary>
    public void showPetAddNum() {
        //1.120%攻击 2.降每回合怒气消耗 3.增加免伤10% 4.增加一个闪避 5.增加一个暴击 6.攻击吸血10% 7.伤害降低25% 8.攻击不会怒气减半
        if (_unitData == null||_unitData.petAttrType <= 0) { //没加成属性
            return;
        }
        if(_unitData.petAttrValue <=0){
            return;
        }
        string text = "+12%";
        var damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.mulDmg).gameObject;
        var script = damageNum.GetComponent<NodeFightDamageNum>();
        script._fightCamera = _mainCamera.GetComponent<Camera>();
        script._targetTransform = BloodPoint;
        script._text = text;
        script.restart();
    }
    
    private void showEffectNumber(TargetData targetData) {
        StartCoroutine(doShowEffectNumber(targetData));
    }
    
    /// <summary>
    /// hp and anger are synced again before the buff texts play, so the bars match the record even
    /// when hit is not the caller (as in dealFightEndEffect).
    /// </summary>
    private IEnumerator doShowEffectNumber(TargetData targetData) {
        heath = targetData.hp;
        anger = targetData.anger;
        if (_scriptHPBar) {
            _scriptHPBar.setHp(heath*100/maxHp);
            _scriptHPBar.setMp(anger);
        }
        // Types 1 and 2 show no text and take no time; every other entry shows one text and waits
        // 0.3 s, so three such entries take 0.9 s to play.
        for (int index=0; index<targetData.hitList.Length; index++) {
            var hitData = targetData.hitList[index];
            if (hitData.type != 1 && hitData.type != 2) {
                GameObject damageNum = null;
                // Types 4 and 5 use the anger number pool with the value in the text; the other
                // types use the buff pool with a fixed string per type.
                if (hitData.type == 4 || hitData.type == 5) {
                    damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.anger).gameObject;
                }
                else{
	                damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.buff).gameObject;
                }
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._type = NodeFightDamageNum.TextType.Buff;
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                
                if (hitData.type ==4) { //+怒气
                    script._text = "AB+"+hitData.value;
                }
                else if (hitData.type == 5) { //-怒气
                    script._text = "AB-" + hitData.value;
                }
                else if (hitData.type == 12 || hitData.type == 13 || hitData.type == 11) {//发动了技能
                     script._text = "89";
                }
                else if (hitData.type == 18) {//眩晕
                     script._text = "01";
                }
                else if (hitData.type == 19) {//不可闪避
                    script._text = "23";
                }
                else if (hitData.type == 17) {//防御弱化
                    script._text = "HGEF";
                }
                else if (hitData.type == 21) {//吸血增加
                    script._text = "IJCD";
                }
                else if (hitData.type == 22) {//吸血减少
                    script._text = "IJEF";
                }
                else if (hitData.type == 23) {//暴击伤害增加
                    script._text = "KLCD";
                }
                else if (hitData.type == 24) {//暴击伤害减少
                    script._text = "KLEF";
                }
                else if (hitData.type == 26) {//无视防御增加
                    script._text = "MNCD";
                }
                else if (hitData.type == 27) {//无视防御减少
                    script._text = "MNEF";
                }
                else if (hitData.type == 28) {//技能伤害增加
                    script._text = "OPCD";
                }
                else if (hitData.type == 29) {//技能伤害减少
                    script._text = "OPEF";
                }
                else if (hitData.type == 30) {//破甲增加
                    script._text = "QRCD";
                }
                else if (hitData.type == 31) {//破甲减少
                    script._text = "QREF";
                }
                else if (hitData.type == 32) {//伤害吸收增加
                    script._text = "STCD";
                }
                else if (hitData.type == 33) {//伤害吸收减少
                    script._text = "STEF";
                }
                else if (hitData.type == 35) {//暴击增加
                    script._text = "UVCD";
                }
                else if (hitData.type == 36) {//暴击减少
                    script._text = "UVEF";
                }
                else if (hitData.type == 37) {//闪避增加
                    script._text = "WXCD";
                }
                else if (hitData.type == 38) {//闪避减少
                    script._text = "WXEF";
                }
                else if (hitData.type == 14 || hitData.type == 10) {//反击
                    script._text = "67";
                }
                else{
                    script._text = "ab";
                }
                
                script.restart();
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
    
    /// <summary>
    /// 显示伤害数字
    /// </summary>
    private void showDamageNumber(TargetData hitData,int total) {
        // Only effectType 1 (split over total hits), 2 (shown whole) and 20 produce a number; any
        // other effect type shows nothing here.
        GameObject damageNum = null;
        //伤害
        if (hitData.effectType == 1) {
            if (hitData.isDodge) {
                damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.health).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "EF"; //闪避跳字
                script.restart();
            }
            else if (hitData.isCrit) {
                // Same even split as the damage total in hit: a value of 1000 over 3 hits shows
                // 334 on each hit.
                int v = Mathf.CeilToInt((float)hitData.value/total);
                string str = v+"";
                if (v >= Unit.maxDamageValue) {
                    // Integer division, so 2,345,678 shows as 234W.
                    str = (v/10000)+"W";
                }
                damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.crit).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "AB -" + str;   //暴击跳字
                script.restart();
            }
            else {
                int v = Mathf.CeilToInt((float)hitData.value/total);
                string str = v+"";
                if (v >= Unit.maxDamageValue) {
                    str = (v/10000)+"W";
                }
                damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.damage).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "-" + str;
                script._type = NodeFightDamageNum.TextType.Normal;
                script.restart();
            }
        }
        //治疗
        else if (hitData.effectType == 2) {
            if (hitData.isCrit) {
                // Heals are not divided by total, so a multi-hit heal shows its full value on
                // every hit.
                int v = Mathf.CeilToInt((float)hitData.value);
                string str = v+"";
                if (v >= Unit.maxDamageValue) {
                    str = (v/10000)+"W";
                }
                damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.health).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "CD+" + str;
                script.restart();
            }
            else {
                int v = Mathf.CeilToInt((float)hitData.value);
                string str = v+"";
                if (v >= Unit.maxDamageValue) {
                    str = (v/10000)+"W";
                }
                damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.health).gameObject;
                var script = damageNum.GetComponent<NodeFightDamageNum>();
                script._fightCamera = _mainCamera.GetComponent<Camera>();
                script._targetTransform = BloodPoint;
                script._text = "+" + str;
                script.restart();
            }
        }
        //爆毒
        else if (hitData.effectType == 20) {
            damageNum = UIPool.getInstance().getBattleNumber(UIPool.Type.buff).gameObject;
            var script = damageNum.GetComponent<NodeFightDamageNum>();
            script._type = NodeFightDamageNum.TextType.Normal;
            script._fightCamera = _mainCamera.GetComponent<Camera>();
            script._targetTransform = BloodPoint;
            script._text = "23"; //爆毒跳字
            script.restart();
        }
    }

    /// <summary>
    /// 清除开火时刻的特效
    /// </summary>
    protected void clearFireEffect() {
        // Deactivates recorded fire effects and resets the count so the next attack refills from
        // slot 0.
        for (int i=0; i<_fireEffectLength; i++) {
            GameObject obj = _fireEffectList[i];
            if (obj != null) {
                obj.SetActive(false);
            }
        }
        _fireEffectLength = 0;
    }
    
    /// <summary>
    /// 清除选中的特效
    /// </summary>
    protected void clearSelectEffect() {
        for (int i=0; i<_selectEffectLength; i++) {
            GameObject obj = _selectEffectList[i];
            if (obj != null) {
                // Effects still parented to the pool are handed back through destoryBattleEffect;
                // ones moved elsewhere are only deactivated.
                if (obj.transform.parent != _fightEffectManager.transform) {
                    obj.SetActive(false);
                }
                else{
                    SkillEffectPool.getInstance().destoryBattleEffect(obj.transform);
                    obj.SetActive(false);
                }
            }
        }
        _selectEffectLength = 0;
    }
    
    /// <summary>
    /// 清除超级技能特效
    /// </summary>
    public void clearSuperEffect() {
        // Called from onSuperFire before a new assist attack so effects from the previous one do
        // not remain.
        for (int i=0; i<_superEffectLength; i++) {
            GameObject obj = _superEffectList[i];
            if (obj != null) {
                obj.SetActive(false);
            }
        }
        _superEffectLength = 0;
    }
    
    /// <summary>
    /// Starts the recoil coroutine; paotong gives the frame in which backDir is read.
    /// </summary>
    protected void doFireBack(Transform paotong,Vector3 backDir,float distance) {
        StartCoroutine(effectFireBack(paotong, backDir, distance));
    }
    
    IEnumerator effectFireBack(Transform paotong,Vector3 backDir,float distance) {
        Vector3 direction = paotong.TransformDirection(backDir).normalized;
        Vector3 savePosition = _transform.position;
        // Recoil: the unit is nudged by distance along the barrel-local direction for 0.1 s, then
        // put back at the saved position. Any other move during that 0.1 s is overwritten.
        _transform.position = _transform.position + direction * distance;
        yield return new WaitForSeconds(0.1f);
        _transform.position = savePosition;
    }

    /// <summary>
    /// 显示红色箭头提示
    /// </summary>
    protected void showRedTips() {
        //集火特写是特殊的
        if(!isPet && _once.assistAttackId > 0 && _once.targetType == (int)TargetType.enemyall){
            // An assisted attack on the whole enemy side gets one marker at the opposing side's
            // formation position instead of one marker per target, and returns without the
            // per-target loop.
            Vector3 pos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex-1];
            if(!isAttack){
                pos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex-1];
            }
            var fitFireEfc = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.fitfire_select).gameObject;
            fitFireEfc.transform.position =  pos;
            _tipEffectList[_tipEffectLength] = fitFireEfc;
            _tipEffectLength++;
            return;
        }
        for (int index=0; index<_once.hitList.Length; index++) {
            var hitData     = _once.hitList[index];
            var targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            GameObject tipEffc = null;
            // A target on the same side as the attacker gets the friendly marker at its root, a
            // pet's target gets the red marker at its BloodPoint, and any other target gets the
            // enemy marker at its root.
            if(isAttack ==targetUnit.isAttack){
                tipEffc = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.common_self_tip).gameObject;
                tipEffc.transform.position = targetUnit._transform.position;
            }
            else if(isPet){
                tipEffc = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.common_red_tip).gameObject;
                tipEffc.transform.position = targetUnit.BloodPoint.position;
            }
            else{
                tipEffc = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.common_enemy_tip).gameObject;
                tipEffc.transform.position = targetUnit._transform.position;
            }
            _tipEffectList[_tipEffectLength] = tipEffc;
            _tipEffectLength++;
        }
    }
    
    protected void clearTipEffect(){
        for (int i=0; i<_tipEffectLength; i++) {
            GameObject obj = _tipEffectList[i];
            if (obj != null) {
                obj.SetActive(false);
            }
        }
        _tipEffectLength = 0;
    }

    protected void stopSmoke()
    {
        // Stops emission but leaves the smoke object active, so particles already emitted can fade
        // out.
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Stop();
            }
        }
    }

    protected void startSmoke()
    {
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                // Play is skipped for systems already playing so repeated move() calls do not
                // restart the emission.
                if (!particles[i].isPlaying)
                {
                    particles[i].Play();
                }
            }
        }
    }
    
    public void setBodyVisible(bool isVisible) {
        // Hides the model and shadow but not the unit's own GameObject, so coroutines and child
        // effects on it keep running.
        if (unitModel != null) {
            unitModel.gameObject.SetActive(isVisible);
        }
        if (shadow != null) {
            shadow.SetActive(isVisible);
        }
    }

    
    /// <summary>
    /// 装载轨迹
    /// </summary>
    /// <param name="name">Name.</param>
    public void addTrail(string name) {
	    // Replaces any earlier trail array with two clones of the named prefab placed 0.9 units
	    // left and right of the unit; move() clears both at the start of each move.
	    trails = new TrailRenderer[2];
        GameObject trail1 = PrefabPool.GetInstance().GetPrefabClone(name);
        trail1.transform.parent = this._transform;
        trail1.transform.localPosition = new Vector3(-0.9f,0,0);
        trails[0] = trail1.GetComponent<TrailRenderer>();
        
        GameObject trail2 = PrefabPool.GetInstance().GetPrefabClone(name);
        trail2.transform.parent = this._transform;
        trail2.transform.localPosition = new Vector3(0.9f,0,0);
        trails[1] = trail2.GetComponent<TrailRenderer>();
    }
    
    public void addTankTrack() {
        // Adds left and right track children 1.3 units to the side and 2 units behind the unit's
        // origin, with track ids built from the unit id: id 7 gives 71 and 72.
        GameObject trackLeft = new GameObject("TrackLeft");
        trackLeft.transform.parent = transform;
        trackLeft.transform.localPosition = new Vector3(-1.3f, 0, -2f);
        trackLeft.transform.localRotation = Quaternion.identity;
        trackLeft.transform.localScale = Vector3.one;
        TankTrail trailLeft = trackLeft.AddComponent<TankTrail>();
        trailLeft.trackId  = id * 10 + 1;
        GameObject trackRight = new GameObject("TrackRight");
        trackRight.transform.parent = transform;
        trackRight.transform.localPosition = new Vector3(1.3f, 0, -2f);
        trackRight.transform.localRotation = Quaternion.identity;
        trackRight.transform.localScale = Vector3.one;
        TankTrail trailRight = trackRight.AddComponent<TankTrail>();
        trailRight.trackId = id * 10 + 2;
    }
}
