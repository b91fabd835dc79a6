/*
 * Records rendered frames as numbered JPG files. They go under a ScreenShots folder beside the
 * data folder, with one subfolder per recording named by its start time. Recording starts in Start
 * and is toggled with F10 and F12. While IsRecording is set, OnRenderObject calls doUpdate, which
 * reads pixels into m_texScreenshot and writes that frame to disk at once. stopRecord separately
 * writes and clears any entries in phlist.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;


public class Screenshot : MonoBehaviour
{

    /// <summary>
    /// 录制目标 可以为空
    /// </summary>
    public RenderTexture renderTexture = null;


    /// <summary>
    /// 是否处于录制状态 避免重复录制
    /// </summary>
    private bool IsRecording = false;
    /// <summary>
    /// This texture is reused for every frame of a recording and recreated by doRecord to match the
    /// capture size.
    /// </summary>
    private Texture2D m_texScreenshot = null;
    private Rect rect = new Rect();
    private int frameIndex = 0;

    public int targetFrameRate = 30;
    public int maxFrame = 100;
    private string strTime;
    private Dictionary<int, byte[]> phlist;

    void Start()
    {
        Application.targetFrameRate = targetFrameRate;
        phlist = new Dictionary<int, byte[]>();
        doRecord();
    }
    void Update()
    {

        // Start has already begun a recording, so F10 has an effect only after F12 has stopped it.
        if (Input.GetKeyDown(KeyCode.F10) && IsRecording == false)
        {
            IsRecording = true;
            doRecord();
        }

        if (Input.GetKeyDown(KeyCode.F12) && IsRecording)
        {
            IsRecording = false;
            stopRecord();
        }
    }

    void doRecord()
    {
        System.DateTime dt = System.DateTime.Now;
        // The formatted time becomes the folder name. Two recordings started in the same second
        // share a folder, and the second overwrites files from 00000000.jpg onward.
        strTime = dt.ToString("M月d日的HH时mm分ss秒");
        IsRecording = true;
        // A Texture2D created with new is not freed by garbage collection alone, so the previous
        // one is destroyed before it is replaced.
        if (m_texScreenshot != null)
            Destroy(m_texScreenshot);
        if (renderTexture == null)
        {
            // The screen is captured at its current size, so changing the window size
            // mid-recording does not resize this texture.
            m_texScreenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            rect = new Rect(0, 0, Screen.width, Screen.height);
        }
        else
        {
            m_texScreenshot = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
            rect = new Rect(0, 0, renderTexture.width, renderTexture.height);
        }
        frameIndex = 0;
    }

    public void stopRecord()
    {
        IsRecording = false;
        if (phlist == null)
            return;
        if (phlist.Count > 0)
        {
            string basepath = Directory.GetParent(Application.dataPath).FullName + "/ScreenShots/" + strTime;
            if (!Directory.Exists(basepath))
            {
                Directory.CreateDirectory(basepath);
            }
            foreach (int i in phlist.Keys)
            {
                // Keys are treated as 1-based: key i is written as file i-1, and keys of 0 or
                // below are skipped.
                if (i > 0)
                {
                    string path = string.Format(basepath + "/{0:00000000}.jpg", i - 1);
                    File.WriteAllBytes(path, phlist[i]);
                }
            }
            phlist.Clear();
        }
    }

    void OnRenderObject()
    {
        doUpdate();
    }

    void doUpdate()
    {
        if (!IsRecording)
            return;

        // When renderTexture is null, setting active to null makes ReadPixels read from the screen
        // instead of a render target.
        RenderTexture.active = renderTexture;
        m_texScreenshot.ReadPixels(rect, 0, 0);
        m_texScreenshot.Apply();
        string basepath = Directory.GetParent(Application.dataPath).FullName + "/ScreenShots/" + strTime;
        if (!Directory.Exists(basepath))
        {
            Directory.CreateDirectory(basepath);
        }
        // Frame 42 becomes 00000042.jpg. frameIndex restarts at 0 in doRecord.
        string path = string.Format(basepath + "/{0:00000000}.jpg", frameIndex);
        // Every frame is encoded at JPG quality 100 and written synchronously inside the render
        // callback.
        File.WriteAllBytes(path, m_texScreenshot.EncodeToJPG(100));
        frameIndex++;
    }

    /// <summary>
    /// 绘制GUI
    /// </summary>
    void OnGUI()
    {
        // The hint label is drawn only while idle, so it does not appear in recorded frames.
        if (IsRecording == false)
        {
            GUI.color = Color.red;
            GUI.Label(new Rect(30, 30, 200, 80), "未录制(F10开始 F12结束)");
        }

    }
}
