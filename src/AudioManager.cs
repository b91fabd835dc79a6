/*
 * Provides a scene-wide singleton that spawns battle sound sources from a SpawnPool on the same
 * GameObject. Awake registers the instance and Start fetches the pool, so getBattleSound works
 * only after Start has run. Each spawned sound is placed at the manager's own position with a
 * random pitch.
 */
using UnityEngine;
using PathologicalGames;

public class AudioManager : MonoBehaviour {
    /// <summary>
    /// none, and any value without a branch, makes getBattleSound return null.
    /// </summary>
    public enum Type
    {
        none = 0,
        artillery = 1,
        rockcar = 2,
        tank = 3,
        com_hit = 4,
        com_dead = 5,
        com_bomb = 6,
    }

    public string poolName;         //对象池名
    public AudioSource prefabFirePao;              //大炮开火音效
    public AudioSource prefabFireRockCar;          //火箭车开火音效
    public AudioSource prefabFireTank;             //坦克开火
    public AudioSource prefabCommonHit;              //通用炮弹/机枪命中
    public AudioSource prefabCommonDead;         //通用死亡 

    public AudioSource prefabCommonBomb;             //通用炸弹

    
    private SpawnPool pool;                        //当前引擎的对象池

    /// <summary>
    /// Set by whichever instance ran Awake last.
    /// </summary>
    private static AudioManager _instance;
    //单例
    public static AudioManager getInstance()
    {
        // Returns null before any Awake and after destory.
        return _instance;
    }
    //强制销毁
    public static void destory()
    {
        _instance = null;
    }

    void Awake()
    {
        _instance = this;
    }

	void Start () {
        this.pool = this.GetComponent<SpawnPool>();
	}

    //获取战斗中音效
    public AudioSource getBattleSound(AudioManager.Type type)
    {
        // Returns null when sound is switched off, before the pool is touched, so callers must
        // handle a null result.
        if (!AudioClipManager.isOpen)
        {
            return null;
        }

        AudioSource instance = null;
        if (type == AudioManager.Type.artillery)
        {
            instance = this.pool.Spawn(this.prefabFirePao, this.transform.position, this.transform.rotation);
        }
        else if (type == AudioManager.Type.rockcar)
        {
            instance = this.pool.Spawn(this.prefabFireRockCar, this.transform.position, this.transform.rotation);
        }
        else if (type == AudioManager.Type.tank)
        {
            instance = this.pool.Spawn(this.prefabFireTank, this.transform.position, this.transform.rotation);
        }
        else if (type == AudioManager.Type.com_hit)
        {
            instance = this.pool.Spawn(this.prefabCommonHit, this.transform.position, this.transform.rotation);
        }
        else if (type == AudioManager.Type.com_dead)
        {
            instance = this.pool.Spawn(this.prefabCommonDead, this.transform.position, this.transform.rotation);
        }
        else if (type == AudioManager.Type.com_bomb)
        {
            instance = this.pool.Spawn(this.prefabCommonBomb, this.transform.position, this.transform.rotation);
        }

        //随机声音
        if (instance != null)
        {
            // The pitch is drawn from 0.7 to 1.4, so the same clip may play lower or higher each
            // time.
            instance.pitch = Random.Range(0.7f, 1.4f);
        }

        return instance;
    }
}
