// Stand-in for EasyMovieTexture's MediaPlayerCtrl: a video player with no decoding. On its first
// frame it looks for m_strFileName (under StreamingAssets unless absolute): a missing file ends in
// OnVideoError, as on a device; an existing one reports its first frame, then its end.
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_ERROR
    {
        MEDIA_ERROR_UNKNOWN = 1,
        MEDIA_ERROR_IO = -1004,
    }

    public delegate void VideoEnd();
    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);
    public delegate void VideoFirstFrameReady();

    public string m_strFileName = string.Empty;
    public VideoEnd OnEnd;
    public VideoError OnVideoError;
    public VideoFirstFrameReady OnVideoFirstFrameReady;

    private bool opened;
    private bool ended;

    private void Update()
    {
        if (ended)
        {
            return;
        }
        if (opened)
        {
            ended = true;
            if (OnEnd != null) OnEnd();
            return;
        }
        opened = true;
        if (!File.Exists(Path.Combine(Application.streamingAssetsPath, m_strFileName)))
        {
            ended = true;
            Debug.LogError("MediaPlayerCtrl: no video file " + m_strFileName);
            if (OnVideoError != null) OnVideoError(MEDIAPLAYER_ERROR.MEDIA_ERROR_IO, MEDIAPLAYER_ERROR.MEDIA_ERROR_UNKNOWN);
            return;
        }
        if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady();
    }
}
