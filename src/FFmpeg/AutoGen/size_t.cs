/*
 * Wraps a single 32-bit unsigned value in a struct named size_t.
 */
using System.Security;

namespace FFmpeg.AutoGen {
    public unsafe struct size_t {
        public uint value;
    }
}
