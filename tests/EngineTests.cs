using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Records the messages it gets; its coroutine waits for scaled time.
public class Probe : MonoBehaviour
{
    public List<string> log = new List<string>();
    public float waitedAt = -1;

    private void Awake() { log.Add("Awake"); }
    private void OnEnable() { log.Add("OnEnable"); }
    private void Start() { log.Add("Start"); StartCoroutine(Wait()); }
    private void Update() { log.Add("Update"); }
    private void OnDestroy() { log.Add("OnDestroy"); }

    private IEnumerator Wait()
    {
        float t = Time.time;
        yield return new WaitForSeconds(1f);
        waitedAt = Time.time - t;
    }
}

public class PrefabHolder : MonoBehaviour
{
    public GameObject target;
    public GameObject outside;
    public int count;
    public Vector3 offset;
    public bool awoken;

    private void Awake() { awoken = true; }
}

public class EngineTests
{
    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void MessagesComeInUnityOrderAndWaitForSecondsUsesScaledTime()
    {
        GameObject go = new GameObject("probe");
        Probe p = go.AddComponent<Probe>();
        Assert.Equal(new[] { "Awake", "OnEnable" }, p.log);
        Time.timeScale = 2f;
        try
        {
            Time.RunFrame(0.25f);
            Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, p.log);
            Time.RunFrame(0.25f);
            Assert.Equal(-1, p.waitedAt);
            Time.RunFrame(0.25f);
            Assert.Equal(1f, p.waitedAt, 3);
        }
        finally
        {
            Time.timeScale = 1f;
            Object.DestroyImmediate(go);
        }
        Assert.Equal("OnDestroy", p.log[p.log.Count - 1]);
    }

    [Fact]
    public void ChildWorldPlaceComposesThroughParentAndFindsByPath()
    {
        GameObject root = new GameObject("enginePathRoot");
        GameObject mid = new GameObject("mid");
        GameObject leaf = new GameObject("leaf");
        mid.transform.parent = root.transform;
        leaf.transform.parent = mid.transform;
        root.transform.position = new Vector3(1, 0, 0);
        root.transform.rotation = Quaternion.Euler(0, 90, 0);
        root.transform.localScale = new Vector3(2, 2, 2);
        leaf.transform.localPosition = new Vector3(0, 0, 1);

        AssertNear(new Vector3(3, 0, 0), leaf.transform.position);
        AssertNear(new Vector3(1, 0, 0), leaf.transform.TransformDirection(Vector3.forward));
        leaf.transform.position = new Vector3(1, 0, -4);
        AssertNear(new Vector3(2, 0, 0), leaf.transform.localPosition);

        Assert.Same(leaf.transform, root.transform.Find("mid/leaf"));
        Assert.Same(leaf, GameObject.Find("enginePathRoot/mid/leaf"));
        mid.SetActive(false);
        Assert.Null(GameObject.Find("enginePathRoot/mid/leaf"));
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void InstantiateRepointsInnerReferencesAndDestroyWaitsForFrameEnd()
    {
        GameObject other = new GameObject("other");
        GameObject src = new GameObject("src");
        new GameObject("part").transform.parent = src.transform;
        PrefabHolder h = src.AddComponent<PrefabHolder>();
        h.target = src.transform.Find("part").gameObject;
        h.outside = other;
        h.count = 7;

        PrefabHolder copy = Object.Instantiate(h);
        Assert.Equal("src(Clone)", copy.gameObject.name);
        Assert.Same(copy.transform.Find("part").gameObject, copy.target);
        Assert.Same(other, copy.outside);
        Assert.Equal(7, copy.count);

        Object.Destroy(copy.gameObject);
        Assert.True(copy != null);
        Time.RunFrame(0.1f);
        Assert.True(copy == null);
        Assert.True(copy.target == null);
        Object.DestroyImmediate(src);
        Object.DestroyImmediate(other);
    }

    [Fact]
    public void PrefabFileLoadsAsAssetAndInstantiatesWithItsFields()
    {
        string folder = "EngineTest" + Guid.NewGuid().ToString("N");
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
        Directory.CreateDirectory(dir);
        try
        {
            File.WriteAllText(Path.Combine(dir, "Thing.prefab.json"),
                "{\"name\":\"Thing\",\"components\":[{\"type\":\"PrefabHolder\",\"fields\":" +
                "{\"count\":3,\"offset\":[1,2,3],\"target\":\"ref:Arm/Hand\"}}]," +
                "\"children\":[{\"name\":\"Arm\",\"position\":[0,1,0],\"children\":[{\"name\":\"Hand\"}]}]}");
            GameObject asset = Resources.Load<GameObject>(folder + "/Thing");
            Assert.Null(GameObject.Find("Thing"));
            Assert.False(asset.GetComponent<PrefabHolder>().awoken);

            GameObject live = Object.Instantiate(asset);
            PrefabHolder h = live.GetComponent<PrefabHolder>();
            Assert.True(h.awoken);
            Assert.Equal(3, h.count);
            AssertNear(new Vector3(1, 2, 3), h.offset);
            Assert.Same(live.transform.Find("Arm/Hand").gameObject, h.target);
            AssertNear(new Vector3(0, 1, 0), live.transform.Find("Arm").position);
            Object.DestroyImmediate(live);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

}

// Job of issue 2: ShakeCamera.shakeCamera run over the engine stand-in's frames.
public class ShakeCameraTests
{
    [Fact]
    public void ShakeCameraJittersTheViewportForItsTimeThenRestoresIt()
    {
        GameObject go = new GameObject("shake");
        Camera cam = go.AddComponent<Camera>();
        ShakeCamera shake = go.AddComponent<ShakeCamera>();
        shake.cam = cam;
        Time.RunFrame(0.02f);
        shake.shakeCamera(0.5f, 30f);
        bool moved = false;
        for (int i = 0; i < 24; i++)
        {
            Time.RunFrame(0.02f);
            Rect r = cam.rect;
            Assert.True(Math.Abs(r.x) <= 0.005f && Math.Abs(r.y) <= 0.005f && r.width == 1 && r.height == 1);
            moved |= r.x != 0 || r.y != 0;
        }
        Assert.True(moved);
        Time.RunFrame(0.02f);
        Time.RunFrame(0.02f);
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height });
        Object.DestroyImmediate(go);
    }
}
