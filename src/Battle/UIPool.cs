using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using LuaInterface;
namespace Battle
{
	/// <summary>
	/// Per-scene pool for battle numbers and tips; the latest instance to wake becomes the shared
	/// instance.
	/// </summary>
	public class UIPool : MonoBehaviour
	{
		public enum Type{
			none,
			damage,
			crit,
			health = 4,
			buff,
			mulDmg			,
			anger,
			total,
			cutinskill = 11,
			fire_red_tip = 12,
			boss_come = 21,
			allies_come = 22,
			screen_loop = 23,
		};

		public string poolName;

		public Transform prefabDamage;
		public Transform prefabCrit;
		public Transform prefabHealth;
		public Transform prefabBuff;
		public Transform prefabMulDmg;
		public Transform prefabAnger;
		public Transform prefabTotal;
		public Transform prefabCutinSkill;
		public Transform prefabFireRedTip;
		
		private static UIPool _instance;


		private SpawnPool spawnPool;

		/// <summary>
		/// Extra prefabs loaded on request, keyed by the number given to loadPrefab.
		/// </summary>
		private Dictionary<int,Transform> lodList;
		
		void Awake()
		{
			_instance = this;
			lodList = new Dictionary<int,Transform> ();
		}
		// Use this for initialization
		void Start ()
		{
			spawnPool = PoolManager.Pools[poolName];

			// Lua decides which extra prefabs to load and is handed this pool so it can call
			// loadPrefab.
			LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction ("csLoadSkillLoad");
			int nOffSet = func.BeginPCall ();
			LuaScriptMgr.Push (func.GetLuaState (), this);
			func.PCall (nOffSet, 1);
			func.EndPCall (nOffSet);
		}
		
		

		/// <summary>
		/// Loads a prefab from Resources and registers it under prefabKey; a missing path is
		/// ignored silently.
		/// </summary>
		public void loadPrefab(string prefabPath,int prefabKey){
			
			Transform prefab = Resources.Load<Transform> (prefabPath);
			if (prefab == null) {
				return;
			}
			
			
			// Create a new prefab pool description to tells the manager how to handle instances of this particular object
			PrefabPool prefabPool = new PrefabPool( prefab );
			
			// If you had an ObjectPool for this prefab before and want to preload instances, set the preloadAmount tells how many instances should be made at startup
			// These instances will stay in the pool until you Spawn them again, preventing spawning delay
			prefabPool.preloadAmount = 1;
			
			// Limit Instances 
			// Set if you want to limit the instances this pool can produce
			prefabPool.limitInstances = true;
			// If you want to limit instances directly and want to despawn rather than allow extra spawn instances beyond limits
			// Remember that when at limits you will get NO object from a spawn
			prefabPool.limitFIFO = true;
			// Set at what number you want to limit at
			prefabPool.limitAmount = 2;
			// Set to false if you don't want Unused instances to be culled
			prefabPool.cullDespawned = false;
			// CreatePrefabPool the prefab pool in the SpawnPool at run-time
			spawnPool.CreatePrefabPool( prefabPool );
			
			// Dictionary.Add throws if the same key is loaded twice.
			lodList.Add (prefabKey, prefab);
		}
		
		public static UIPool getInstance(){
			return _instance;
		}
		/// <summary>
		/// Clears the shared instance; getInstance returns null afterwards until another pool
		/// wakes.
		/// </summary>
		public static void destory(){
			_instance = null;
		}
		
		/// <summary>
		/// Returns null for keys that were never loaded, so callers must check.
		/// </summary>
		public Transform getLod(int prefabKey){
			
			if (!lodList.ContainsKey (prefabKey)) {
				return null;
			}

			Transform prefab = lodList[prefabKey];
			
			Transform effect = PoolManager.Pools[poolName].Spawn(prefab,transform.position,transform.rotation);
			return effect;
		}
		
		/// <summary>
		/// Types without a prefab here, such as none or boss_come, return null.
		/// </summary>
		public Transform getBattleNumber(Type type){
			
			if(type == Type.damage){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabDamage,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.crit){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabCrit,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.health){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabHealth,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.buff){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabBuff,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.mulDmg){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabMulDmg,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.anger){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabAnger,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.total){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabTotal,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.cutinskill){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabCutinSkill,transform.position,transform.rotation);
				return effect;
			}else if(type == Type.fire_red_tip){
				Transform effect = PoolManager.Pools[poolName].Spawn(prefabFireRedTip,transform.position,transform.rotation);
				return effect;
			}

			return null;
		}
		
		
		public void destoryBattleNumber(Transform tran){
			PoolManager.Pools[poolName].Despawn(tran);
		}

	}
}
