using UnityEngine;

/// <summary>
/// Scene singleton holding the battle's sound clips and the track material, set in the inspector,
/// plus the switch that turns the pooled battle sounds on and off.
/// </summary>
public class AudioClipManager : MonoBehaviour
{
	public AudioClip soundBombExplosion;	//爆炸
	public AudioClip soundDead;				//死亡
	public AudioClip soundTankMove;			//坦克行走
	public AudioClip soundTankFire;			//坦克开火
	public AudioClip soundPaoFire;			//大炮开火
	public AudioClip soundJiQiang;			//机枪
	public AudioClip soundWarning;			//警报
	public AudioClip soundPlaneFly;			//飞机飞过
	public AudioClip soundHuoJianFire;		//火箭开火
	public AudioClip soundCutin;			//技能切入
	public AudioClip soundCure;				//治疗
	public AudioClip soundCopter;			//直升机

	public Material mMat;					//履带印材质

	// Sound is on unless switched off.
	public static bool isOpen = true;

	private static AudioClipManager _instance;

	void Awake()
	{
		// Last Awake wins; getInstance returns null before any Awake and after destory.
		_instance = this;
	}

	public static AudioClipManager getInstance()
	{
		return _instance;
	}

	public static void destory()
	{
		_instance = null;
	}

	/// <summary>
	/// Adds another AudioSource to node and plays clip on it; the caller stops or removes it.
	/// </summary>
	public AudioSource playSound(Transform node, AudioClip clip, bool loop, float volume)
	{
		AudioSource source = node.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.playOnAwake = false;
		source.volume = volume;
		source.Play();
		return source;
	}
}
