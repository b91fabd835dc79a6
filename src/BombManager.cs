/*
 * Hands out projectile instances from a shared pool. Awake publishes the component as a static
 * instance, which getInstance returns until destory clears it. getBattleBomb maps a Type to its
 * prefab and spawns it from the pool named poolName. destoryBattleBomb despawns an instance back
 * into that same pool.
 */
using UnityEngine;
using PathologicalGames;

public class BombManager: MonoBehaviour 
{
	public enum Type
	{
		none,
		artillery,
		rockcar,
		tank,
		copter,
		bigcannon,
		armoredcar
	}

	public string poolName;
	public Transform prefabBombArtillery;
	public Transform prefabBombTank;
	public Transform prefabBombRockCar;
	public Transform prefabBomCopter;
	public Transform prefabBomBigCannon;
	public Transform prefabBomBigArmoredCar;

	/// <summary>
	/// Set by the most recent Awake; null before any Awake has run and after destory.
	/// </summary>
	private static  BombManager _instance;




    private SpawnPool pool;

	void Awake()
	{
		_instance = this;
	
	}

	public static BombManager getInstance()
	{
		return _instance;
	}
	
	public static void destory()
	{
		_instance = null;
		
	}
	
	/// <summary>
	/// Bombs spawn at the manager's own position and rotation, so callers must place them
	/// afterwards. Type.none, or any value not listed, returns null without touching the pool.
	/// </summary>
	public Transform getBattleBomb( Type type)
	{
		if(type == Type.artillery)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBombArtillery, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.rockcar)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBombRockCar, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.tank)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBombTank, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.copter)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBomCopter, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.bigcannon)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBomBigCannon, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.armoredcar)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBomBigArmoredCar, transform.position, transform.rotation);
			return clone;
		}
		return null;
	}
	
	public void destoryBattleBomb(Transform tran)
	{
		PoolManager.Pools[poolName].Despawn(tran);
	}
}
