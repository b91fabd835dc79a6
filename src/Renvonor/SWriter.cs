using System;
using System.Text;
using UnityEngine;

namespace Renvonor
{
    /// <summary>
    /// Writes a binary record for SReader. Numbers are big-endian (DataUtil turns the machine's
    /// byte order round); a string or an array is a ushort count followed by its UTF-8 bytes or
    /// its elements; a Vector3 is three floats x, y, z.
    /// </summary>
    public class SWriter
    {
        private byte[] data;
        // Where the next write goes; Seek moves it, length is the furthest byte written.
        private int position;

        public int length { get; private set; }

        public SWriter() : this(256)
        {
        }

        private SWriter(int capacity)
        {
            data = new byte[capacity];
        }

        public static SWriter Create()
        {
            return new SWriter();
        }

        public static SWriter Create(int capacity)
        {
            return new SWriter(capacity);
        }

        /// <summary>
        /// Exactly length bytes. The buffer itself is trimmed to fit, so this is not a copy.
        /// </summary>
        public byte[] GetData()
        {
            if (data.Length != length)
            {
                Array.Resize(ref data, length);
            }
            return data;
        }

        public byte[] GetCloneData()
        {
            return GetCloneData(0);
        }

        /// <summary>
        /// A copy of the bytes from start to length.
        /// </summary>
        public byte[] GetCloneData(int start)
        {
            byte[] clone = new byte[length - start];
            Array.Copy(data, start, clone, 0, clone.Length);
            return clone;
        }

        /// <summary>
        /// The buffer itself, spare capacity included; only its first length bytes are written.
        /// </summary>
        public byte[] GetOrgData()
        {
            return data;
        }

        public SReader GetCloneReader()
        {
            return SReader.Create(GetCloneData());
        }

        public SReader GetCloneReader(int start)
        {
            return SReader.Create(GetCloneData(start));
        }

        /// <summary>
        /// Reads the buffer in place: later writes show through.
        /// </summary>
        public SReader GetOrgReader()
        {
            SReader reader = new SReader();
            reader.Init(data, length);
            return reader;
        }

        /// <summary>
        /// Keeps the first len bytes and writes on from there.
        /// </summary>
        public void TrimData(int len)
        {
            length = len;
            position = len;
        }

        public void WriteByte(byte value)
        {
            Put(new byte[] { value }, 1);
        }

        public void WriteBool(bool value)
        {
            WriteByte((byte)(value ? 1 : 0));
        }

        public void WriteShort(short value)
        {
            PutNumber(BitConverter.GetBytes(value));
        }

        public void WriteUShort(ushort value)
        {
            PutNumber(BitConverter.GetBytes(value));
        }

        public void WriteInt(int value)
        {
            PutNumber(BitConverter.GetBytes(value));
        }

        public void WriteFloat(float value)
        {
            PutNumber(BitConverter.GetBytes(value));
        }

        public void WriteLong(long value)
        {
            PutNumber(BitConverter.GetBytes(value));
        }

        public void WriteULong(ulong value)
        {
            PutNumber(BitConverter.GetBytes(value));
        }

        public void WriteVector3(Vector3 value)
        {
            WriteFloat(value.x);
            WriteFloat(value.y);
            WriteFloat(value.z);
        }

        // The array writers answer how many bytes they wrote, count included.
        public int WriteIntArray(int[] value)
        {
            return PutArray(value, WriteInt);
        }

        public int WriteIntArray2(int[][] value)
        {
            return PutArray(value, v => WriteIntArray(v));
        }

        public int WriteLongArray(long[] value)
        {
            return PutArray(value, WriteLong);
        }

        public int WriteFloatArray(float[] value)
        {
            return PutArray(value, WriteFloat);
        }

        public int WriteFloatArray2(float[][] value)
        {
            return PutArray(value, v => WriteFloatArray(v));
        }

        public void WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteUShort((ushort)bytes.Length);
            WriteBytes(bytes);
        }

        /// <summary>
        /// Raw bytes with no count before them.
        /// </summary>
        public void WriteBytes(byte[] value)
        {
            Put(value, value.Length);
        }

        /// <summary>
        /// The first count bytes of value, raw.
        /// </summary>
        public void WriteBytes(byte[] value, int count)
        {
            Put(value, count);
        }

        public void Close()
        {
            data = new byte[0];
            length = 0;
            position = 0;
        }

        public void Clear()
        {
            length = 0;
            position = 0;
        }

        public void Seek(int offset)
        {
            position = offset;
        }

        private int PutArray<T>(T[] value, Action<T> write)
        {
            int start = position;
            WriteUShort((ushort)value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                write(value[i]);
            }
            return position - start;
        }

        private void PutNumber(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                DataUtil.Reverse(ref bytes);
            }
            Put(bytes, bytes.Length);
        }

        private void Put(byte[] bytes, int count)
        {
            if (position + count > data.Length)
            {
                Array.Resize(ref data, Math.Max(position + count, data.Length * 2));
            }
            Array.Copy(bytes, 0, data, position, count);
            position += count;
            length = Math.Max(length, position);
        }
    }
}
