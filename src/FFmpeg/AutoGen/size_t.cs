using System.Security;

namespace FFmpeg.AutoGen {
    /// <summary>
    /// Holds a 32-bit unsigned value, so sizes above uint.MaxValue cannot be represented here.
    /// </summary>
    public unsafe struct size_t {
        public uint value;
    }
}
