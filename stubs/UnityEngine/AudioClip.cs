// Stand-in for UnityEngine.AudioClip: a blank sound asset, with the callback delegates the Lua
// delegate factory names.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);
    }
}
