/*
 * Static helpers that run on the XTool singleton. They extract the name from a path and call Lua
 * functions after a delay using a coroutine. They also convert a 3D object's world position to
 * NGUI UI coordinates and scale or stop particle systems across a hierarchy. DelayCall goes
 * through Singleton<XTool>.Instance because StartCoroutine needs a live instance to run the wait.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;
using System;

namespace Race
{
    public class XTool : Singleton<XTool>
    {
        public XTool()
        {
           
        }

        /// <summary>
        /// Example: "ui/icon/coin" gives "coin", "coin" with no slash is returned whole, and "ui/"
        /// ends in the slash so it gives an empty string.
        /// </summary>
        public static string GetNameInPath(string path)
        {
            int pos = path.LastIndexOf("/");
            if (pos < 0)
                return path;

            if (pos + 1 < path.Length)
                return path.Substring(pos + 1);

            return string.Empty;
        }

        public static void DelayCall(float delay, LuaFunction func)
        {
            Singleton<XTool>.Instance._DelayCall(delay, func);
        }

        private void _DelayCall(float delay, LuaFunction func)
        {
            StartCoroutine(_CoroutineDelayCall(delay, func));
        }

        private IEnumerator _CoroutineDelayCall(float delay, LuaFunction func)
        {
            // WaitForSeconds uses scaled time, so Time.timeScale stretches or pauses the delay; a
            // null func simply ends after the wait.
            yield return new WaitForSeconds(delay);

            if (func != null)
            {
                int top = func.BeginPCall();
                func.PCall(top, 0);
                func.EndPCall(top);
            }
        }

        public static Vector3 getScreenPosFromWorld(UIRoot root, Camera uiCamera, Camera u3dCamera, Transform targetTransform)
        {
            int manualWidth = root.manualWidth;
            int manualHeight = root.manualHeight;

            // The configured manualHeight is replaced by one matching the screen's aspect ratio,
            // in integer arithmetic: width 1280 on a 1920x1080 screen gives 1280*1080/1920 = 720.
            manualHeight = manualWidth * Screen.height / Screen.width;

            Vector3 worldPos = targetTransform.position;
            Vector3 screenPos = u3dCamera.WorldToScreenPoint(worldPos);
            Vector3 viewPoint = uiCamera.ScreenToViewportPoint(screenPos);
            // Viewport (0.5, 0.5) maps to (640-640, 360-360) = (0, 0), so positions are centred on
            // the UI root; manualWidth / 2 is integer division.
            Vector3 pos = new Vector3(viewPoint.x * manualWidth - manualWidth / 2, viewPoint.y * manualHeight - manualHeight / 2, 0.0f); //transform screen pos to ngui scene pos 

            return pos;
        }

        public static void setParticleScale(GameObject obj, float scale, bool bChild)
        {
            // Each visited node gets the same local scale, so with bChild a child's scale
            // multiplies with its parent's and effects deeper in the tree shrink or grow by scale
            // per level.
            obj.transform.localScale = new Vector3(scale, scale, scale);
            if (bChild)
            {
                Transform trans = obj.transform;
                int iChildCount = trans.childCount;
                for (int j = 0; j < iChildCount; j++)
                {
                    setParticleScale(trans.GetChild(j).gameObject, scale, true);
                }
            }
        }

        public static void stopParticle(GameObject obj, bool bChild)
        {
            ParticleSystem par = obj.GetComponent<ParticleSystem>();

            if (par != null)
            {                
                par.Stop();
            
                // Clear runs only in a non-recursive call whose parent carries a MeshRenderer,
                // removing particles already emitted instead of letting them play out.
                if (!bChild)
                {
                    //fixed 不是播完后自动消失...
                    Transform particleParentTrans = par.transform.parent;
                    if (particleParentTrans != null && particleParentTrans.gameObject.GetComponent<MeshRenderer>() != null)
                    {
                        par.Clear();
                    }
                }
            }

            if (bChild)
            {
                Transform trans = obj.transform;
                int iChildCount = trans.childCount;
                for (int j = 0; j < iChildCount; j++)
                {
                    // Recursive calls always pass true, so the Clear branch never runs below the
                    // first call.
                    stopParticle(trans.GetChild(j).gameObject, true);
                }
            }
        }

    }
}
