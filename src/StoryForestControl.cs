/*
 * Runs a forest story cutscene. init hides the battle camera and tank layer and clones the
 * cutscene prefab. PlayCG fills the clone's tank seats with hero models and then lets the cutscene
 * run for eleven seconds, after which doCG1 hides it, brings the battle view back and advances the
 * story one step. init must be called before PlayCG, which reads the clone that init stores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Race;
using Battle;
using NpcBattle;
public class StoryForestControl : MonoBehaviour {

	private static StoryForestControl _instance;
	private Transform _transform;
	
	// prefab模型
	private GameObject mainCamera;
	private GameObject tankLayer;
	private GameObject objCGStart;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// The last instance to wake becomes the static instance. destory only clears the static
		// reference and leaves the object untouched.
		_instance = this;
		this._transform = this.transform;
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static StoryForestControl getInstance()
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
	/// Init the specified mainCamera and tankLayer.
	/// </summary>
	/// <param name="mainCamera">Main camera.</param>
	/// <param name="tankLayer">Tank layer.</param>
	public void init(GameObject mainCamera, GameObject tankLayer)
	{
		this.mainCamera = mainCamera;
		this.mainCamera.SetActive(false);
		this.tankLayer = tankLayer;
		this.tankLayer.SetActive(false);

		objCGStart = PrefabPool.GetInstance().GetPrefabClone("CG/CG_4/CG_4-7");
	}
	
	/// <summary>
	/// Play the CG.
	/// </summary>
	public void PlayCG()
	{
		// 获取场景上的主角武将
		List<Unit> heroes = new List<Unit>();
		if(BattleControl.GetInstance()!=null){
			// Looks up unit ids 11 through 16 and keeps the ones that exist.
			for(int i=11; i<17; i++){
				Unit unit1 = BattleControl.GetInstance().getUnitById(i);
				if(unit1 != null){
					heroes.Add(unit1);
				}
			}
		}
		
		Transform cgRoot = objCGStart.transform;
		// Covers 8 tanks with 3 seats each, 24 seats in all; i = 0 and j = 2 give the path
		// tank/tank1/1_3.
		for(int i=0; i<8; i++){
			for(int j=0; j<3; j++){
				string strPath = "tank/tank" + (i + 1) + "/" + (i + 1) + "_" + (j + 1);
				Transform seat = cgRoot.Find(strPath);
				
				string modelPath = "Unit/Prefab/80";
				if(heroes.Count > 0){
					// Each seat picks a hero independently from 0 to Count - 1, so models may
					// repeat. With no heroes, every seat gets the default model path.
					int pick = Random.Range(0, heroes.Count);
					Unit unit = heroes[pick];
					modelPath = unit._unitData.prefabModel;
				}

				// Clearing the seat first means a second PlayCG replaces the models instead of
				// adding to them.
				NGUITools.DestroyChildren(seat);
				
				GameObject objMingren = PrefabPool.GetInstance().GetPrefabClone(modelPath);
				objMingren.transform.parent = seat;
				objMingren.transform.localPosition = Vector3.zero;
				
			    Animation anim = objMingren.GetComponent<Animation>();
				anim.Play(Unit.anim_run);

				GameObject smokePrefab = PrefabPool.GetInstance().GetPrefab("Effect/Battle/Common_Smok");
				NGUITools.AddChild(objMingren, smokePrefab);
				
				Utilities.SetLayer(objMingren, LayerMask.NameToLayer("Tank"), true);
			}
		}	
		
		StartCoroutine(doCG1());
	}
	
	private IEnumerator doCG1()
	{
		yield return new WaitForSeconds(11.0f);
		objCGStart.SetActive(false);	

		mainCamera.SetActive(true);
		tankLayer.SetActive(true);

		FightModule.GetInstance().storyNext(1);
		FightModule.GetInstance().storyRefresh(1);
	}	
}
