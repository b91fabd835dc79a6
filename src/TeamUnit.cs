/*
 * Base for a battle unit whose Update steps a small state machine. In enter, the unit slides
 * forward and decelerates; in moveout, it drives away; in dead, a death effect drifts backward.
 * Each state is timed by shared speed and countdown fields. Battle events arrive through enter,
 * fire and hit with a TeamOnceData record, and the unit reports state and fight-info changes to
 * TeamPvp. init should run first, since it sets the model and Animation that enter and the
 * subclass hooks use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamUnit : MonoBehaviour
{
	protected GameObject _tank;
	protected Transform _transform;
	public Animation anim;
	public GameObject model;
	protected static string anim_run { get { return Unit.anim_run; } }
	protected static string anim_attack { get { return Unit.anim_attack; } }
	private float _speed;
 
	private State _state = State.none;
	/// <summary>
	/// This countdown in seconds is shared by moveout and dead; when it reaches zero, the state
	/// returns to none and movement stops.
	/// </summary>
	private float _moveoutTime = 0f;

	protected bool _isFighting ;
	protected int _site;
	protected int _side;
	public Transform hitPoint{ get; protected set; }
    public Transform BloodPoint { get; protected set; }

    private GameObject effectDead;

	public enum FightInfoType{
		none = 0,
		show,
		dismiss,
		refresh,
	}

	public enum State{
		none = 0,
		enter,
		runing,
		moveout,
		dead,
	}


	private void Awake()
	{
		_speed = 0;
		_moveoutTime = 0;
		_state = State.none;
		_tank = gameObject;
		_transform = transform;
	}

	public void init(TeamUnitData data)
	{
		model = data.model;
		_site = data.site;
		_side = data.side;
		anim = model.GetComponent<Animation>();

		// onLoad runs after model and anim are set, so subclasses can look up parts of the model.
		onLoad();
	}

    private GameObject damageNum;
    public TeamUnit _targetUnit = null;
	void Update()
	{
		if(_state == State.enter)
		{
			_tank.transform.localPosition += Vector3.forward * _speed * Time.deltaTime;
			// Starting at 20 and losing 10 per second, speed hits zero after about 2 s and about
			// 20 units, so the unit stops near local z 0.
			_speed -= 10 * Time.deltaTime;
			if(_speed <= 0)
			{
				_state = State.runing;
				_speed = 0;
				TeamPvp.getInstance().setPlayerState(_site,TeamPlayerState.runing);
				// This runs once per entry because the state leaves enter here; one second later
				// doEnter marks the unit alive and asks TeamPvp for the next shot.
				TeamPvp.getInstance().setPlayerFightInfoChange(_side,_site,(int)FightInfoType.show,_once.firstHandSite);
				StartCoroutine(doEnter());
			}
		}
		else if(_state == State.moveout)
		{
			_tank.transform.localPosition += Vector3.forward * _speed * Time.deltaTime;

			_moveoutTime -=  Time.deltaTime;
			if(_moveoutTime <= 0)
			{
				_state = State.none;
				_moveoutTime = 0;
			}
		}
		else if(_state == State.dead){

			if(null!= effectDead){
				// The death effect shares the unit's parent, so its local position moves backward
				// at 10 units per second for 2 s while the model stays hidden.
				effectDead.transform.localPosition -= Vector3.forward * _speed * Time.deltaTime;
			}

			_moveoutTime -=  Time.deltaTime;
			if(_moveoutTime <= 0)
			{
				_state = State.none;
				_moveoutTime = 0;
			}
		}

		onUpdate();
	}


	protected TeamOnceData _once;
	public void enter(TeamOnceData once)
	{
		_once = once;
		_state = State.enter;
		_speed = 20;
		_tank.transform.localPosition = new Vector3(0,0,-20);

		anim.Play(Unit.anim_run);
	}

	public int getSide(int site)
	{
		// Sites below 10 give side 1, all others side 2: site 3 is side 1, site 12 is side 2.
		if(site < 10){
			return 1;
		}else{
			return 2;
		}
	}

	public void fire(TeamOnceData once){
        _once = once;
        isAttacking = true;

		onFire();
	}

	public void hit(TeamOnceData once)
	{
		long damage = 0;
		// A unit at siteL takes damageR; any other unit takes damageL.
		if(_site == once.siteL){
			hp -= once.damageR;
			damage = once.damageR;
		}else{
			hp -= once.damageL;
			damage = once.damageL;
		}

		showDamageNumber(damage,1);
		
		TeamPvp.getInstance().setPlayerFightInfoChange(_side,_site,(int)FightInfoType.refresh,hp);

		
		// Death takes precedence over move-out for the same record. Only a unit that neither dies
		// nor leaves clears isAttacking here, and dead or moveOut clear it otherwise.
		if(once.deadSite == _site){
			dead();
		}else if(once.moveSite == _site){
			StartCoroutine(doMoveout());
		}else{
            isAttacking = false;
		}
		
	}

	private IEnumerator doMoveout(){
		yield return new WaitForSeconds(1f);
		moveOut();
	}

	public void dead()
	{
		_state = State.dead;
		_moveoutTime = 2f;
		_speed = 10;
		isAlive = false;
        isAttacking = false;
		// The death effect is placed at the unit's pose under the same parent, and the model is
		// hidden, so only the effect remains visible.
		effectDead = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Die/Die_Tank_01");
		effectDead.transform.parent = _transform.parent;
		effectDead.transform.position = _transform.position;
		effectDead.transform.rotation = _transform.rotation;
		Race.Utilities.setLayerWithName(effectDead,"Tank",true);

		model.SetActive(false);

		TeamPvp.getInstance().setPlayerState(_site,TeamPlayerState.dead);
		TeamPvp.getInstance().setPlayerFightInfoChange(_side,_site,(int)FightInfoType.dismiss,0);
	}

	public void moveOut()
	{
		_state = State.moveout;
		_moveoutTime = 2f;
		_speed = 10;
		isAlive = false;
        isAttacking = false;
		TeamPvp.getInstance().setPlayerState(_site,TeamPlayerState.quit);
		TeamPvp.getInstance().setPlayerFightInfoChange(_side,_site,(int)FightInfoType.dismiss,0);
	}

	public void stop()
	{
		if(null != anim)
		{
			anim.Play(Unit.anim_stand);
		}	

		if(null != damageNum){
			damageNum.SetActive(false);
            damageNum = null;
		}
	}


	public virtual void onLoad(){
		
	}
	protected virtual void onFire(){
		
	}
	protected virtual void onUpdate(){
		
	}

	protected virtual void onFireEnd(){
		
	}

	protected virtual void doHitEffect()
	{
		
	}


	private IEnumerator doEnter(){
		yield return new WaitForSeconds(1f);
        isAlive = true;
        TeamPvp.getInstance().onceFire();
    }
	private IEnumerator doFire(){
		yield return new WaitForSeconds(1f);
		if(null != _targetUnit){
			_targetUnit.hit(_once);
		}
	}



	private void showDamageNumber(float hitValue,int total){

		// A negative value is a heal, shown with "+" in the health number style using its absolute
		// value.
		bool healthRecover = hitValue < 0;
		hitValue = Mathf.Abs(hitValue);

		// The value is split over total and rounded up; hit passes 1, so 1500 damage shows
		// "-1500".
		int shownValue = Mathf.CeilToInt(hitValue / total);

		
		string hitValueStr = shownValue.ToString();
		if(shownValue >= Unit.maxDamageValue)
		{
			// At or above Unit.maxDamageValue, the value is shown in truncated ten-thousands with
			// a W suffix: 123456 becomes "12W".
			hitValueStr = (shownValue / 10000).ToString() + "W";
		}

		if(healthRecover)
		{
            damageNum = Battle.UIPool.getInstance().getBattleNumber(Battle.UIPool.Type.health).gameObject;
        }
        else
        {
            damageNum = Battle.UIPool.getInstance().getBattleNumber(Battle.UIPool.Type.damage).gameObject;
        }


        NodeFightDamageNum numberScript = damageNum.GetComponent<NodeFightDamageNum>();
		if(_side == 1)
		{
			numberScript._fightCamera = TeamPvp.getInstance().leftCamera;
		}else{
			numberScript._fightCamera = TeamPvp.getInstance().rightCamera;
		}
		numberScript._targetTransform = BloodPoint;
        numberScript._text = (healthRecover ? "+" : "-") + hitValueStr;
        numberScript._type = NodeFightDamageNum.TextType.Normal;
        numberScript.restart();
	}

    public long hp;
    public bool isAlive;
    public bool isAttacking;
}
