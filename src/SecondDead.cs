/*
 * After a random 5 to 7 second delay, the object is replaced by a pooled prefab spawned under
 * Game/Tanks at the same position and rotation. The death sound plays on that new object, and then
 * this object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class SecondDead : MonoBehaviour {

    GameObject _tankLayer;
    Transform _transform;

    GameObject effectDead;
    public string prefabName;
    // Use this for initialization
    void Start () {
        _tankLayer = GameObject.Find("Game/Tanks");
        _transform = transform;
        StartCoroutine(secondDeadEffect());
    }

    IEnumerator secondDeadEffect()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 7f));

        GameObject prefabDead = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab(prefabName);
        effectDead = NGUITools.AddChild(_tankLayer, prefabDead);
        effectDead.transform.position = _transform.position;
        effectDead.transform.rotation = _transform.rotation;
        // The steps below still run in this same resume, because no further yield follows.
        gameObject.SetActive(false);

        //效果完毕，销毁了死亡前装置
        //然后开始播放硝烟
        AudioSource soundDead = effectDead.AddComponent<AudioSource>();
        soundDead.clip = AudioClipManager.getInstance().soundDead;
        soundDead.playOnAwake = false;
        soundDead.Play();

        //然后销毁自已
        DestroyImmediate(transform.gameObject);
    }
}
