/*
 * Drives a port story cutscene in several acts, each ending by advancing the story through
 * FightModule. init hides the battle camera, clones the opening cutscene and stores its camera and
 * ship animators and cannon sound. PlayCG1, PlayCG2 and PlayCG4 play the opening acts, with
 * PlayCG4 switching back to the battle camera. PlayCG11 builds a separate closing cutscene, where
 * an animation event on its camera freezes both animators and fades in a blur. init must run
 * before PlayCG2, PlayCG4 and PlayCG11, which use the objects it stores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Race;
using Battle;
using NpcBattle;
public class StoryPortControl : MonoBehaviour {

	private static StoryPortControl _instance;
	private Transform _transform;
	
	// prefab模型
	private GameObject mainCamera;
	private GameObject objCGStart;
	private GameObject objCGEnd;

	private Animator _animCamera;
	private Animator _animShip;
	private AudioSource _soundPao;
	
	private Animator _animCameraEnd;
	private Animator _animShipEnd;
	private UnityStandardAssets.ImageEffects.Blur _scriptBlur; 
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		_instance = this;
		this._transform = this.transform;
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static StoryPortControl getInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Destory this instance.
	/// </summary>
	public static void destory()
	{
		_instance = null;
	}
	
	/// <summary>
	/// Init the specified mainCamera.
	/// </summary>
	/// <param name="mainCamera">Main camera.</param>
	public void init(GameObject mainCamera)
	{
		this.mainCamera = mainCamera;
		this.mainCamera.SetActive(false);

		objCGStart = PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_3-6");
		//主要是层级的设置
		Utilities.SetLayer(objCGStart, LayerMask.NameToLayer("Tank"), true);

		_animCamera = objCGStart.transform.Find("camera/camera3 (1)").gameObject.GetComponent<Animator>();
		Transform transZhanjian = objCGStart.transform.Find("zhanjian1/zhanjianxin");
		_animShip = transZhanjian.gameObject.GetComponent<Animator>();
		// The ship animator starts disabled; doCG2 enables it when the cannon shot begins.
		_animShip.enabled = false;

		JWDealAnimationAttack script = transZhanjian.gameObject.GetComponent<JWDealAnimationAttack>();
		// The ship's attack animation event calls back here, setting its Speed parameter back to 0
		// after doCG2 raised it to 1.
		script.onAnimationAttack = onPaoZhuanAnimAttack;
		_soundPao = objCGStart.transform.Find("sound/pao").gameObject.GetComponent<AudioSource>();
	}

	private void onPaoZhuanAnimAttack(GameObject go, float param)
	{
		_animShip.SetFloat("Speed", 0f);
	}
	
	/// <summary>
	/// 开始1幕CG.
	/// </summary>
	public void PlayCG1()
	{
		StartCoroutine(doCG1());
	}
	
	private IEnumerator doCG1()
	{
		yield return new WaitForSeconds(5.0f);
		
		FightModule.GetInstance().storyNext(1);
		FightModule.GetInstance().storyRefresh(1);
	}	
	
	/// <summary>
	/// 开始2幕CG.
	/// </summary>
	public void PlayCG2()
	{
		// The camera animator's State changes at once, while the ship waits six seconds in doCG2.
		_animCamera.SetInteger("State", 1);
		StartCoroutine(doCG2());
	}
	
	private IEnumerator doCG2()
	{
		yield return new WaitForSeconds(6.0f);
		_animShip.enabled = true;
		_animShip.SetFloat("Speed", 1f);
		_soundPao.Play();

		yield return new WaitForSeconds(3.5f);
		
		// This act advances the story two steps before a single refresh, where the other acts
		// advance one step.
		FightModule.GetInstance().storyNext(1);
		FightModule.GetInstance().storyNext(1);
		FightModule.GetInstance().storyRefresh(1);
	}

	/// <summary>
	/// 开始4幕CG.
	/// </summary>
	public void PlayCG4()
	{
		objCGStart.SetActive(false);

		mainCamera.SetActive(true);

		FightModule.GetInstance().storyNext(1);
		FightModule.GetInstance().storyRefresh(1);
	}
	
	/// <summary>
	/// 开始11幕CG.
	/// </summary>
	public void PlayCG11()
	{
		StartCoroutine(doCG11());
	}
	
	private IEnumerator doCG11()
	{
		yield return new WaitForSeconds(1.0f);

		// The closing cutscene is cloned only here, one second after PlayCG11. Until then
		// _animCameraEnd, _animShipEnd and _scriptBlur are null, and onAnimAttack depends on all
		// three.
		objCGEnd = PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_3-6-2");
		Utilities.SetLayer(objCGEnd, LayerMask.NameToLayer("Tank"), true);

		mainCamera.SetActive(false);
		objCGEnd.SetActive(true);
		
		Transform transZhanjian = objCGEnd.transform.Find("zhanjian");
		_animShipEnd = transZhanjian.gameObject.GetComponent<Animator>();
		
		Transform transCamera = objCGEnd.transform.Find("camera");
		_animCameraEnd = transCamera.gameObject.GetComponent<Animator>();
		_scriptBlur = transCamera.Find("Camera").gameObject.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
		JWDealAnimationAttack script = transCamera.gameObject.GetComponent<JWDealAnimationAttack>();
		script.onAnimationAttack = onAnimAttack;


		_animCameraEnd.SetFloat("Speed", 1f);
		_animShipEnd.SetFloat("Speed", 1f);
		// The blur stays off until the camera's attack event starts doBlurScene.
		_scriptBlur.enabled = false;

		yield return new WaitForSeconds(3.0f);

		FightModule.GetInstance().storyNext(4);
		FightModule.GetInstance().storyRefresh(4);
	}

	private void onAnimAttack(GameObject go, float param)
	{
		_animCameraEnd.SetFloat("Speed", 0f);
		_animShipEnd.SetFloat("Speed", 0f);
		
		StartCoroutine(doBlurScene());
	}

	/// <summary>
	/// Raises the blur iterations by one every 0.1 s through 1, 2, 3, 4 and 5, stopping at 5 after
	/// about half a second.
	/// </summary>
	private IEnumerator doBlurScene()
	{
		_scriptBlur.enabled = true;
		_scriptBlur.iterations = 0;
		while (true)
		{
			_scriptBlur.iterations++;
			yield return new WaitForSeconds(0.1f);
			
			if (_scriptBlur.iterations >= 5)
				break;
		}
	}	
}
