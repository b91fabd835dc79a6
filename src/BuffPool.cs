/*
 * Spawns buff visuals from a named pool and maps buff effect codes onto the visuals that exist.
 * getShowEffectType folds the burn variants into burn. getBuff has prefabs for only fix, burn,
 * invincible and avoid_debuff.
 */
using UnityEngine;
using PathologicalGames;

public class BuffPool : MonoBehaviour 
{
	/// <summary>
	/// Effect codes are compared as ints, so the explicit values pin the numbering: damage 1,
	/// repair 2, addanger 4, normal_burn 6, burn 8, cannot_clear_burn 15, adddamage 21, addcrit 26,
	/// addattack 35. Inserting a member shifts every later one up to the next explicit value.
	/// </summary>
	public enum Type
	{
		none,
		damage,//damage
		repair,//repair
		addanger=4,
		subanger,
		normal_burn,//normal_burn
		fix,
		burn,
		invincible,
		avoid_control,
		clear_debuff,
		clear_buff,
		clear_burn,
		avoid_debuff,
		cannot_clear_burn,//cannot_clear_burn
		last_repair,
		sub_repair,
		revive,
		kill,
		boss_kill,
		adddamage=21,
		subdamage,
		addhurt,
		subhurt,
		addcrit=26,
		subcrit,
		addrecrit,
		subrecrit,
		addhit,
		subhit,
		adddodge,
		subdodge,
		addattack=35,
		subattack,
		adddefense,
		subdefense
	}
	
	public string poolName;
	
	public Transform prefabFix;
	public Transform prefabBurn;
	public Transform prefabInvincible;
	public Transform prefabAvoidDebuff;
	
	private static BuffPool _instance;
	
	void Awake()
	{
		_instance = this;		
	}
	
	/// <summary>
	/// Returns burn for normal_burn, cannot_clear_burn and burn, and returns any other code
	/// unchanged. For example, getShowEffectType(15) gives 8.
	/// </summary>
	public static int getShowEffectType(int effectType)
	{
		int returnType = effectType;
		if(effectType == (int)(BuffPool.Type.normal_burn)||
			effectType == (int)(BuffPool.Type.cannot_clear_burn)||
			effectType == (int)(BuffPool.Type.burn))
		{
		   returnType = (int)BuffPool.Type.burn;
		}else if(effectType == (int)(BuffPool.Type.invincible))
		{
		   returnType = (int)BuffPool.Type.invincible;
		}else if(effectType == (int)(BuffPool.Type.avoid_debuff))
		{
		   returnType = (int)BuffPool.Type.avoid_debuff;
		}
		return returnType;
		
	}
	
	public static BuffPool getInstance()
	{
		return _instance;
	}
	
	public static void destory()
	{
		_instance = null;
		
	}
	
	/// <summary>
	/// Any other type returns null and spawns nothing, including codes that getShowEffectType
	/// passes through unchanged.
	/// </summary>
	public Transform getBuff(Type type)
	{
		if(type == Type.fix)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabFix, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.burn)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabBurn, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.invincible)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabInvincible, transform.position, transform.rotation);
			return clone;
		}else if(type == Type.avoid_debuff)
		{
			Transform clone = PoolManager.Pools[poolName].Spawn(prefabAvoidDebuff, transform.position, transform.rotation);
			return clone;
		}
		return null;
	}
	
	public void destoryBuff(Transform tran)
	{
		PoolManager.Pools[poolName].Despawn(tran);
	}
}
