// Stand-in for UnityEngine.AsyncOperation: progress of a scene load (done at the next frame) or of
// an unload (done at once). A coroutine yielding it waits until it is done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;

        public AsyncOperation()
        {
            allowSceneActivation = true;
        }

        public bool isDone { get { return m_Done; } }

        public float progress { get { return m_Done ? 1f : 0f; } }

        public bool allowSceneActivation { get; set; }
    }
}
