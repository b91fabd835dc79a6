/*
 * Byte-order helpers that reverse a byte array in place, either whole or only a leading span, and
 * swap the bytes of 16-, 32- and 64-bit integers, as when converting between big-endian and
 * little-endian data.
 */
namespace Renvonor
{
    public class DataUtil
    {
        //颠倒字节顺序
        public static void Reverse(ref byte[] data, int length)
        {
            byte temp = 0x00;
            // A non-positive length means the whole array, and {1,2,3,4,5} with length 4 becomes
            // {4,3,2,1,5}; a length past the array end throws IndexOutOfRangeException.
            if (length <= 0) { length = data.Length; }
            for (int i = 0; i < length / 2; ++i)
            {
                temp = data[i];
                data[i] = data[length - i - 1];
                data[length - i - 1] = temp;
            }
        }

        public static void Reverse(ref byte[] data)
        {
            byte temp = 0x00;
            int length = data.Length;
            for (int i = 0; i < length / 2; ++i)
            {
                temp = data[i];
                data[i] = data[length - i - 1];
                data[length - i - 1] = temp;
            }
        }
        public static short Reverse(short value)
        {
            int tmp = 0;
            byte length = 2;
            for (int i = 0; i < length; i++)
            {
                // Result byte i takes source byte length-i-1, so 0x1234 becomes 0x3412; the mask
                // keeps each pulled byte to eight bits despite sign extension.
                tmp += ((value >> (((length - i - 1) * 8) & 0x1f)) & 0xff) << ((i * 8) & 0x1f);
            }
            // The cast keeps the low 16 bits, so 0x00FF turns into 0xFF00, which is -256 as a
            // short.
            return (short)tmp;
        }
        public static int Reverse(int value)
        {
            int tmp = 0;
            byte length = 4;
            for (int i = 0; i < length; i++)
            {
                // Each byte lands in its own slot, so the addition acts as a bitwise OR:
                // 0x12345678 becomes 0x78563412.
                tmp += ((value >> (((length - i - 1) * 8) & 0x1f)) & 0xff) << ((i * 8) & 0x1f);
            }
            return tmp;
        }
        public static long Reverse(long value)
        {
            long tmp = 0;
            byte length = 8;
            for (int i = 0; i < length; i++)
            {
                tmp += ((value >> (((length - i - 1) * 8) & 0x3f)) & 0xff) << ((i * 8) & 0x3f);
            }
            return tmp;
        }
    }
}
