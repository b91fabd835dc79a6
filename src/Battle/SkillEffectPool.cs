/*
 * Spawns and recycles battle visual effects from one PathologicalGames spawn pool named by
 * poolName. Awake publishes this component as the static instance and creates the key table. Start
 * resolves the SpawnPool and then calls the Lua function csLoadSkillEffect with this component.
 * loadPrefab uses that SpawnPool, so it only works after Start has assigned it. Effects come from
 * two sources: getBattleEffect picks one of the public prefab fields by Type, and getFitSkill
 * looks up prefabs registered at runtime by integer key. Every spawn is placed at this component's
 * position and rotation, and destoryBattleEffect returns an instance to the same pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;
using LuaInterface;

namespace Battle
{

    public class SkillEffectPool : MonoBehaviour
    {
		/// <summary>
		/// Values are explicit and not contiguous. getBattleEffect maps twenty of them to prefab
		/// fields: every hit_, fire_, common_, unit_select and track_ value, plus assist_line and
		/// fitfire_select. For none and every other fitfire value it returns null.
		/// </summary>
		public enum Type{
			none = 0,
			hit_rockcar = 1,
			hit_tank = 2,
			hit_artillery = 3,
			hit_cure = 4,
			hit_miss = 5,
			hit_ground = 6,
			fire_rockcar = 11,
			fire_tank = 12,
			fire_artillery = 13,
			fire_armoredcar = 14,
			common_yanwu = 22,
			common_red_tip = 23,
			common_enemy_tip = 24,
			common_self_tip = 25,
			unit_select1 = 31,
			unit_select2 = 32,
			assist_line = 33,
			fitfire_select = 41,
			track_tank = 51,
			track_car = 52,
			fitfire_normal_daodan = 100,
			fitfire_cc_dadaodan = 101,
			fitfire_hangmu_daodan = 102,
			fitfire_hangmu_zhandouji = 1021,
			fitfire_xiahoudun_xiaodaodan = 103,
			fitfire_hongzha_bomb = 104,
			fitfire_smy_xiaodaodan = 105,
			fitfire_zhugeliang_dadaodan = 201,
			fitfire_dadaodan = 202,
			fitfire_pangtong_xiaodaodan = 203,
			fitfire_zhaoyun_zhadan = 204,
			fitfire_machao_xiaodaodan = 205,
			fitfire_qiyoudan = 301,
			fitfire_sunjian_chuanjiadan = 302,
			fitfire_sunjian_chuanjiadan_paodan = 3021,
			fitfire_sunjian_chuanjiadan_fire = 3022,
			fitfire_lm_ranshaodan = 303,
			fitfire_taishici_paodan = 304,
			fitfire_lusu_xiaodaodan = 305,
			fitfire_lb_jisuzhadan = 401,
			fitfire_lb_jisuzhadan_bao = 4011,
			fitfire_lb_jisuzhadan_xiao = 4012,
			fitfire_lb_jisuzhadan_xiao_bao = 4013,
			fitfire_zc_xiaodaodan = 402,
			fitfire_zhangjiao_xiaodaodan = 403,
			fitfire_luzhi_dadaodan = 404,
			fitfire_dongzhuo_zhadan = 405,
			fitfire_huangyueying_paodan = 406,
			fitfire_boss_hit = 501,
			fitfire_boss_die_1 = 5011,
			fitfire_boss_jiqiang_fire = 502,
			fitfire_boss_die_2 = 5021,
			fitfire_story_bomb = 503,

		};

		/// <summary>
		/// Key into PoolManager.Pools; it is read in Start and on every spawn and despawn, so it
		/// must name an existing pool.
		/// </summary>
		public string poolName;

		/// <summary>
		/// Each prefab field is spawned by getBattleEffect for exactly one Type;
		/// prefabHongZhaSelect serves fitfire_select.
		/// </summary>
		public Transform prefabFireArtillery;
		public Transform prefabFireTank;
		public Transform prefabFireRockCar;
		public Transform prefabFireArmoredCar;
		public Transform prefabHitRockCar;
		public Transform prefabHitArtillery;
		public Transform prefabHitTank;
		public Transform prefabHitCure;
		public Transform prefabHitMiss;
		public Transform prefabHitGround;
		public Transform prefabCommonRedTip;
		public Transform prefabCommonYanWu;
		public Transform prefabCommonEnemyTip;
		public Transform prefabCommonSelfTip;
		public Transform prefabHongZhaSelect;
		public Transform prefabUnitSelect1;
		public Transform prefabUnitSelect2;
		public Transform prefabAssistLine;
		public Transform prefabTrackTank;
		public Transform prefabTrackCar;

		/// <summary>
		/// Set in Awake and cleared only by destory, so getInstance returns null before Awake or
		/// after destory.
		/// </summary>
		private static SkillEffectPool _instance;
		private SpawnPool spawnPool;

	
		//非变化的特效
		private Dictionary<int, Transform> lodList;

	
		void Awake()
		{
			_instance = this;
			// Maps keys passed to loadPrefab to their prefab transforms; only loadPrefab adds
			// entries and only getFitSkill reads them.
			lodList = new Dictionary<int, Transform>();
		}

		void Start()
		{
			// Cached for loadPrefab; the spawn and despawn methods look the pool up by name again
			// instead of using this field.
			spawnPool = PoolManager.Pools[poolName];

			if (LuaScriptMgr.Instance != null) {
				// The Lua function receives this component as its only argument (the 1 passed to
				// PCall); BeginPCall and EndPCall bracket the call with the saved stack top so the
				// Lua stack is restored afterwards.
				LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction ("csLoadSkillEffect");
				int oldTop = func.BeginPCall ();
				IntPtr L = func.GetLuaState();
				LuaScriptMgr.Push (L, this);
				func.PCall (oldTop, 1);
				func.EndPCall (oldTop);
			}
		}

		public void loadPrefab(string prefabPath,int prefabKey,int num)
		{
			GameObject prefab = Race.PrefabPool.GetInstance().GetPrefab(prefabPath);
			// A missing prefab returns silently without registering the key, so a later
			// getFitSkill with that key returns null.
			if (prefab == null) {
				return;
			}
			Transform trans = prefab.transform;
			PrefabPool pool = new PrefabPool (trans);
			// Example with num = 3: three instances are preloaded, at most six exist, and with
			// limitFIFO the seventh spawn reuses the oldest live instance instead of creating a
			// new one.
			pool.preloadAmount = num;
			pool.limitInstances = true;
			pool.limitFIFO = true;
			pool.limitAmount = num * 2;
			// Despawned instances are never culled, so the pool keeps every instance it has
			// created up to the limit.
			pool.cullDespawned = false;
			spawnPool.CreatePrefabPool (pool);
			// Dictionary.Add throws on a duplicate key, and by then the prefab pool has already
			// been created in spawnPool.
			lodList.Add (prefabKey,trans);

		}
		/**
	 * 静态获取方法
	 */
		public static SkillEffectPool getInstance()
		{
			return _instance;
		}

		
		public static void destory()
		{
			_instance = null;
		}


		/**
	 * 功能：从池里面获取一个对象
	 */
		public Transform getFitSkill(int prefabKey){
			// An unregistered key returns null rather than throwing from the indexer below.
			if (!lodList.ContainsKey (prefabKey)) {
				return null;
			}
			Transform t = lodList[prefabKey];
			// The spawn uses this component's transform, so callers must move the instance to
			// where it belongs.
			return PoolManager.Pools[poolName].Spawn(t,this.transform.position, this.transform.rotation); 
		}

		public Transform getBattleEffect(Type type)
		{

			if (type == Type.fire_artillery) {
				return PoolManager.Pools[poolName].Spawn(prefabFireArtillery,this.transform.position, this.transform.rotation); 
			} else if(type == Type.fire_rockcar) {
				return PoolManager.Pools[poolName].Spawn(prefabFireRockCar,this.transform.position, this.transform.rotation); 
			} else if(type == Type.fire_tank) {
				return PoolManager.Pools[poolName].Spawn(prefabFireTank,this.transform.position, this.transform.rotation); 
			} else if(type == Type.fire_armoredcar) {
				return PoolManager.Pools[poolName].Spawn(prefabFireArmoredCar,this.transform.position, this.transform.rotation); 
			} else if(type == Type.hit_rockcar){
				return PoolManager.Pools[poolName].Spawn(prefabHitRockCar,this.transform.position, this.transform.rotation); 
			} else if(type == Type.hit_tank){
				return PoolManager.Pools[poolName].Spawn(prefabHitTank,this.transform.position, this.transform.rotation); 
			} else if(type == Type.hit_artillery){
				return PoolManager.Pools[poolName].Spawn(prefabHitArtillery,this.transform.position, this.transform.rotation); 
			} else if(type == Type.hit_cure){
				return PoolManager.Pools[poolName].Spawn(prefabHitCure,this.transform.position, this.transform.rotation); 
			} else if(type == Type.hit_miss){
				return PoolManager.Pools[poolName].Spawn(prefabHitMiss,this.transform.position, this.transform.rotation); 
			} else if(type == Type.hit_ground){
				return PoolManager.Pools[poolName].Spawn(prefabHitGround,this.transform.position, this.transform.rotation); 
			} else if(type == Type.common_yanwu){
				return PoolManager.Pools[poolName].Spawn(prefabCommonYanWu,this.transform.position, this.transform.rotation); 
			} else if(type == Type.common_red_tip){
				return PoolManager.Pools[poolName].Spawn(prefabCommonRedTip,this.transform.position, this.transform.rotation); 
			} else if(type == Type.common_enemy_tip){//敌方boss出现
				return PoolManager.Pools[poolName].Spawn(prefabCommonEnemyTip,this.transform.position, this.transform.rotation); 
			} else if(type == Type.common_self_tip){
				return PoolManager.Pools[poolName].Spawn(prefabCommonSelfTip,this.transform.position, this.transform.rotation); 
			}else if(type == Type.fitfire_select){
				return PoolManager.Pools[poolName].Spawn(prefabHongZhaSelect,this.transform.position, this.transform.rotation); 
			}else if(type == Type.unit_select1){
				return PoolManager.Pools[poolName].Spawn(prefabUnitSelect1,this.transform.position, this.transform.rotation);
			}else if(type == Type.unit_select2){
				return PoolManager.Pools[poolName].Spawn(prefabUnitSelect2,this.transform.position, this.transform.rotation); 
			}else if(type == Type.assist_line){
				return PoolManager.Pools[poolName].Spawn(prefabAssistLine,this.transform.position, this.transform.rotation); 
			}else if(type == Type.track_tank){
				return PoolManager.Pools[poolName].Spawn(prefabTrackTank,this.transform.position, this.transform.rotation); 
			}else if(type == Type.track_car){
				return PoolManager.Pools[poolName].Spawn(prefabTrackCar,this.transform.position, this.transform.rotation); 
			}
			// Reached for none and for the fitfire values other than fitfire_select, so callers
			// dereferencing the result must not pass those.
			return null;
		}


		/**
	 * 功能：回收一个对象
	 */
		public void destoryBattleEffect(Transform effect)
		{
			// The instance must have come from the pool named by poolName.
			PoolManager.Pools[poolName].Despawn (effect); 
		}
    }
}
