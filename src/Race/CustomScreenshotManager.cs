using UnityEngine;

namespace Race
{
    public class CustomScreenshotManager : Singleton<CustomScreenshotManager>
    {
        // optional callback
        public delegate void callbackType();
        private callbackType finishCallback = null;

        public static CustomScreenshotManager GetInstance()
        {
            return Singleton<CustomScreenshotManager>.Instance;
        }


        /// <summary>
        /// save the screenshot to the given album using the given fileName
        /// </summary>
        /// <param name="fileName"> The given image's file name.</param>
        /// <param name="albumName"> The album to save it in </param>
        /// <param name="callback"> the optinal call when the native save operation has been finished </param>
        public void saveScreenshot(string fileName, string albumName = "UnicornScreenshots", callbackType callback = null)
        {
            // Only one callback is held, so a new call replaces an earlier pending one, and the
            // handler of that one goes with it.
            finishCallback = callback;
            ScreenshotManager.ScreenshotFinishedSaving -= saveEnd;
            bool useCallback = false;
            if (finishCallback != null)
            {
                useCallback = true;
                // The handler is subscribed only when a callback is given, once, and saveEnd
                // unsubscribes itself after it runs.
                ScreenshotManager.ScreenshotFinishedSaving += saveEnd;
            }

            StartCoroutine(ScreenshotManager.Save(fileName, albumName, useCallback));

        }


        private void saveEnd()
        {
            // The callback is invoked only on iOS and Android; on other platforms the handler is
            // just removed.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("CustomScreenshotManager : screenshot finished saving");
                finishCallback();
            }
            ScreenshotManager.ScreenshotFinishedSaving -= saveEnd;
        }

    }

}//namespace end
