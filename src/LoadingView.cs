/*
 * Drives the loading screen. Awake binds to a scene object named ViewSceneLoading, or instantiates
 * it from a pooled prefab if none exists, then finds its Logo, LogoTeam, Loading, Notice and Error
 * children by name and hides them. The show methods and onExtractBegin choose which children are
 * visible. onExtractPercent records progress, and Update copies that value to the slider and label
 * each frame. The Error panel's two buttons restart the game, and one of them first clears the
 * cached Lua and data.
 */
using UnityEngine;


/// <summary>
/// 场景切换中的loading界面
/// </summary>
public class LoadingView : MonoBehaviour
{
	private Transform _UILoad;
	private Transform _UILogo;
	private Transform _UILogoTeam;
	private Transform _UINotice;
	private Transform _UIUpdateError;

	private UISlider _percent=null;
	private UILabel _messageProgress = null;
	private UILabel _messageTip = null;
	/// <summary>
	/// Highest progress reported so far, on a 0–100 scale. onExtractPercent writes it, and Update
	/// reads it to move the slider.
	/// </summary>
	private float _curPercent = 0; 

	public GameObject _UISceneLoading {get; private set;}

	void Awake()
	{
        // A loading view that already exists in the scene is reused, so the prefab is instantiated
        // only when the lookup finds nothing.
        _UISceneLoading = UnityEngine.GameObject.Find("ViewSceneLoading");

        if (_UISceneLoading == null)
        {
            GameObject prefab = Race.PrefabPool.GetInstance().GetPrefab("UIPrefab/Base/ViewSceneLoading");
            if (prefab != null)
            {
                _UISceneLoading = GameObject.Instantiate(prefab);
            }
        }
	
		_UILogo = _UISceneLoading.transform.Find ("Logo");
		_UILogoTeam = _UISceneLoading.transform.Find ("LogoTeam");
        _UILoad = _UISceneLoading.transform.Find("Loading");
        _UINotice = _UISceneLoading.transform.Find("Notice");
        _UIUpdateError = _UISceneLoading.transform.Find("Error");

        _UILogo.gameObject.SetActive(false);
        _UILogoTeam.gameObject.SetActive(false);
        _UINotice.gameObject.SetActive(false);
        _UIUpdateError.gameObject.SetActive(false);

        {
            UIButton btn = _UIUpdateError.Find("BtnCancel").GetComponent<UIButton>();
            // EventDelegate.Set replaces any handlers already on the button, so running this setup
            // again does not stack callbacks.
            EventDelegate.Set(btn.onClick, onRestartClick);
        }
        {
            UIButton btn = _UIUpdateError.Find("BtnClear").GetComponent<UIButton>();
            EventDelegate.Set(btn.onClick, onClearClick);
        }

        _percent = _UILoad.Find("ControlProgressBar").gameObject.GetComponent<UISlider>();
        _percent.value = 0;
        _messageProgress = _UILoad.Find("LabelProgress").gameObject.GetComponent<UILabel>();
        _messageProgress.text = string.Empty;
        _messageTip = _UILoad.Find("LabelTip").gameObject.GetComponent<UILabel>();
        _messageTip.text = string.Empty;

        UnityEngine.Transform bgTransform = _UILoad.Find("Texture");
		ScreenAdapter.adaptBG (bgTransform,1280, 720);

        // All five panels end up hidden here, so nothing shows until a show method or
        // onExtractBegin is called.
        _UILoad.gameObject.SetActive(false);

        //进度条特效
        {
            UnityEngine.GameObject prefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("Effect/UI/TeShu/Loading_JinDu");
            NGUITools.AddChild(_UILoad.Find("ControlProgressBar/Thumb/SnapshotPoint").gameObject, prefab);
        }
    }

	void Update(){
		if(_curPercent > 100){
			_curPercent = 100;
		}

		// The check compares whole percents, so the slider and label change only when the
		// rounded-up value changes. For example, with _curPercent at 42.3 and the slider at 0.43,
		// both sides give 43 and nothing is rewritten.
		if(Mathf.CeilToInt(_curPercent) != Mathf.CeilToInt(_percent.value*100))
		{
			_percent.value = _curPercent/100.0f;
			_messageProgress.text ="首次進入遊戲加載資源中...("+ Mathf.CeilToInt(_curPercent) + "%)";
		}
	}

	public void showLogo()
	{
		_UILoad.gameObject.SetActive (false);
        _UINotice.gameObject.SetActive(false);
        _UILogo.gameObject.SetActive (true);
		_UILogoTeam.gameObject.SetActive (false);
        _UIUpdateError.gameObject.SetActive(false);
    }

	public void showTeamLogo()
	{
		_UILoad.gameObject.SetActive (false);
        _UINotice.gameObject.SetActive (false);
		_UILogo.gameObject.SetActive (false);
		_UILogoTeam.gameObject.SetActive (true);
        _UIUpdateError.gameObject.SetActive(false);
    }
    public void showGameNotice(){
		_UILoad.gameObject.SetActive (false);
        _UINotice.gameObject.SetActive (true);
		_UILogo.gameObject.SetActive (false);
		_UILogoTeam.gameObject.SetActive (false);
        _UIUpdateError.gameObject.SetActive(false);
    }
    /// <summary>
    /// Unlike the other show methods, this one leaves the Notice panel visible together with the
    /// Error panel.
    /// </summary>
    public void showUpdateError()
    {
        _UILoad.gameObject.SetActive(false);
        _UINotice.gameObject.SetActive(true);
        _UILogo.gameObject.SetActive(false);
        _UILogoTeam.gameObject.SetActive(false);
        _UIUpdateError.gameObject.SetActive(true);
    }
  
    public void onExtractBegin()
	{
		_UILoad.gameObject.SetActive (true);
        _UINotice.gameObject.SetActive(false);
        _UILogo.gameObject.SetActive (false);
		_UILogoTeam.gameObject.SetActive (false);

		_messageTip.text = "加載不消耗流量";
		_messageProgress.text = "首次進入遊戲加載資源中...(" + 0 + "%)";
		// _curPercent is not reset here, so if progress was reported earlier, the next Update
		// moves the bar back to that value.
		_percent.value = 0.0f;
	}

	/// <summary>
	/// Only the loading bar and the logo are hidden; the notice, team logo and error panels keep
	/// their current state.
	/// </summary>
	public void onExtractEnd(){
		_UILoad.gameObject.SetActive(false);
		_UILogo.gameObject.SetActive (false);
	}

	/// <summary>
	/// Progress only moves forward. Values above 100 are capped, and a value lower than the stored
	/// one, such as 25 after 30, is ignored.
	/// </summary>
	public void onExtractPercent(float percent){
		if(percent>100){
			percent = 100;
		}

        if (percent > _curPercent)
        {
            _curPercent = percent;
        }
	}

    public void destory()
    {
        // The view object may live outside this component's GameObject, so it is destroyed on its
        // own before this object.
        DestroyImmediate(_UISceneLoading);
        _UISceneLoading = null;
        DestroyImmediate(gameObject);
    }

    private void onRestartClick()
    {
        Race.GameManager.GetInstance().restartGame("SceneLoad");
    }
    private void onClearClick()
    {
        // The cache is cleared before the restart, so the restarted game begins without the cached
        // Lua and data.
        Download.DownloadManager.GetInstance().clearLuaAndDataCache();
        Race.GameManager.GetInstance().restartGame("SceneLoad");
    }
}
