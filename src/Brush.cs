/*
 * Moves a trail renderer to the world point under the held mouse button. While the button is down,
 * it samples that point once per frame into a list, and prints the list's size on release. Update
 * writes the static position before it starts the sampling coroutine, so the coroutine's first
 * pass already records the press point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Brush : MonoBehaviour
{
    public TrailRenderer o;
    public Camera c;
    public GUIText text;

    List<Vector3> list = new List<Vector3>();

    void Awake()
    {
        Application.targetFrameRate = 60;
        o.autodestruct = false;
    }

    bool isStartCounter = false;
    static Vector3 tempV;
    void Update()
    {
        text.text = (1 / Time.deltaTime).ToString();
        if (Input.GetMouseButton(0))
        {
            Vector3 v = Input.mousePosition;
            // ScreenToWorldPoint reads z as the distance from the camera, so the trail sits eleven
            // world units in front of it.
            v.z = 11;
            tempV = c.ScreenToWorldPoint(v);
            o.transform.position = tempV;

        }

        if (Input.GetMouseButtonDown(0))
        {
            list.Clear();

            // The coroutine is started by name so that StopCoroutine with the same string can end
            // it on release.
            StartCoroutine("Counter");
        }

        if (Input.GetMouseButtonUp(0))
        {
            StopCoroutine("Counter");
            print(list.Count);
        }
    }

    IEnumerator Counter()
    {
        // Sampling continues only while Operate.mode is ACTIVE or DEBUG; in any other mode the
        // loop ends at once and the list stays empty.
        while (Operate.mode == RUN_MODE.ACTIVE || Operate.mode == RUN_MODE.DEBUG)
        {

            list.Add(tempV);

            yield return 0;
        }
    }
}
