// Stand-in for the native save-screenshot-to-album plugin's ScreenshotManager: there is no photo
// album here, so Save logs the call, and raises ScreenshotFinishedSaving when asked to call back.
using System;
using System.Collections;
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
    public static event Action ScreenshotFinishedSaving;

    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        Debug.Log("ScreenshotManager.Save(" + fileName + ", " + albumName + ", " + callback + ")");
        if (callback && ScreenshotFinishedSaving != null)
        {
            ScreenshotFinishedSaving();
        }
    }
}
