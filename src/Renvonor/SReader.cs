using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Renvonor
{
    /// <summary>
    /// Reads a binary record in SWriter's layout: big-endian numbers, a ushort count before each
    /// string (UTF-8 bytes) or array, three floats for a Vector3. The lower-case read* forms are
    /// the same reads as the upper-case ones. Reading past length throws EndOfStreamException,
    /// which reaches a Lua caller as an error.
    /// </summary>
    public class SReader
    {
        // Header of a data file, filled by ReadCommon; isXDFile marks a reader made from a file.
        public bool isXDFile;
        public int Version;
        public string Desc;
        public int RecordCount;

        public byte[] Bytes { get; private set; }

        public int index { get; private set; }

        public int length { get; private set; }

        public SReader()
        {
            Bytes = new byte[0];
        }

        internal void Init(byte[] data, int len)
        {
            Bytes = data;
            length = len;
            index = 0;
        }

        public static SReader Create(byte[] data)
        {
            SReader reader = new SReader();
            reader.Init(data, data.Length);
            return reader;
        }

        /// <summary>
        /// Reads the UTF-8 bytes of s.
        /// </summary>
        public static SReader Create(string s)
        {
            return Create(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>
        /// Reads the gzip file at path, unpacked.
        /// </summary>
        public static SReader CreateWithGZip(string path)
        {
            SReader reader = Create(Race.StringCompress.Decompress(File.ReadAllBytes(path)));
            reader.isXDFile = true;
            return reader;
        }

        /// <summary>
        /// Reads the file at path as it is.
        /// </summary>
        public static SReader CreateWithOutZip(string path)
        {
            SReader reader = Create(File.ReadAllBytes(path));
            reader.isXDFile = true;
            return reader;
        }

        public void Close()
        {
            Init(new byte[0], 0);
        }

        public void Reset()
        {
            index = 0;
        }

        /// <summary>
        /// Whether size more bytes are left to read.
        /// </summary>
        public bool CheckSize(int size)
        {
            return index + size <= length;
        }

        /// <summary>
        /// Reads the file header: int Version, string Desc, int RecordCount.
        /// </summary>
        public SReader ReadCommon()
        {
            Version = ReadInt();
            Desc = ReadString();
            RecordCount = ReadInt();
            return this;
        }

        public byte[] ReadBytes(int n)
        {
            Need(n);
            byte[] bytes = new byte[n];
            Array.Copy(Bytes, index, bytes, 0, n);
            index += n;
            return bytes;
        }

        /// <summary>
        /// Reads n bytes into buf, replacing buf when it is null or too small. Answers false and
        /// reads nothing when fewer than n bytes are left.
        /// </summary>
        public bool ReadBytes(int n, ref byte[] buf)
        {
            if (!CheckSize(n))
            {
                return false;
            }
            if (buf == null || buf.Length < n)
            {
                buf = new byte[n];
            }
            Array.Copy(Bytes, index, buf, 0, n);
            index += n;
            return true;
        }

        public byte ReadByte()
        {
            Need(1);
            return Bytes[index++];
        }

        public byte readByte()
        {
            return ReadByte();
        }

        public sbyte ReadSbyte()
        {
            return (sbyte)ReadByte();
        }

        public sbyte ReadSByte()
        {
            return (sbyte)ReadByte();
        }

        public bool ReadBoolean()
        {
            return ReadByte() != 0;
        }

        public bool readBoolean()
        {
            return ReadBoolean();
        }

        public short ReadShort()
        {
            return BitConverter.ToInt16(Number(2), 0);
        }

        public short readShort()
        {
            return ReadShort();
        }

        public ushort ReadUShort()
        {
            return BitConverter.ToUInt16(Number(2), 0);
        }

        public SReader SkipShort()
        {
            SkipBytes(2);
            return this;
        }

        /// <summary>
        /// Moves the read position by offset bytes, back when offset is negative.
        /// </summary>
        public void Move(int offset)
        {
            index += offset;
        }

        public int ReadInt()
        {
            return BitConverter.ToInt32(Number(4), 0);
        }

        public int readInt()
        {
            return ReadInt();
        }

        public SReader SkipInt()
        {
            SkipBytes(4);
            return this;
        }

        public long ReadLong()
        {
            return BitConverter.ToInt64(Number(8), 0);
        }

        public long readLong()
        {
            return ReadLong();
        }

        public ulong ReadULong()
        {
            return BitConverter.ToUInt64(Number(8), 0);
        }

        public SReader SkipLong()
        {
            SkipBytes(8);
            return this;
        }

        public float ReadFloat()
        {
            return BitConverter.ToSingle(Number(4), 0);
        }

        public float readFloat()
        {
            return ReadFloat();
        }

        public SReader SkipFloat()
        {
            SkipBytes(4);
            return this;
        }

        public byte[] ReadByteArray()
        {
            return ReadBytes(ReadUShort());
        }

        public byte[][] ReadByteArray2()
        {
            return ReadArray(ReadByteArray);
        }

        public byte[][][] ReadByteArray3()
        {
            return ReadArray(ReadByteArray2);
        }

        public byte[][][][] ReadByteArray4()
        {
            return ReadArray(ReadByteArray3);
        }

        public short[] ReadShortArray()
        {
            return ReadArray(ReadShort);
        }

        public short[][] ReadShortArray2()
        {
            return ReadArray(ReadShortArray);
        }

        public short[][][] ReadShortArray3()
        {
            return ReadArray(ReadShortArray2);
        }

        public short[][][][] ReadShortArray4()
        {
            return ReadArray(ReadShortArray3);
        }

        public int[] ReadIntArray()
        {
            return ReadArray(ReadInt);
        }

        public SReader SkipIntArray()
        {
            SkipBytes(ReadUShort() * 4);
            return this;
        }

        public int[][] ReadIntArray2()
        {
            return ReadArray(ReadIntArray);
        }

        public int[][][] ReadIntArray3()
        {
            return ReadArray(ReadIntArray2);
        }

        public int[][][][] ReadIntArray4()
        {
            return ReadArray(ReadIntArray3);
        }

        public Vector3 ReadVector3()
        {
            return new Vector3(ReadFloat(), ReadFloat(), ReadFloat());
        }

        public Vector2 ReadVector2()
        {
            return new Vector2(ReadFloat(), ReadFloat());
        }

        /// <summary>
        /// With counted, a ushort count comes first; without, the vectors run to the end.
        /// </summary>
        public List<Vector3> ReadVector3List(bool counted)
        {
            List<Vector3> list = new List<Vector3>();
            int count = counted ? ReadUShort() : (length - index) / 12;
            for (int i = 0; i < count; i++)
            {
                list.Add(ReadVector3());
            }
            return list;
        }

        public float[] ReadFloatArray()
        {
            return ReadArray(ReadFloat);
        }

        public float[][] ReadFloatArray2()
        {
            return ReadArray(ReadFloatArray);
        }

        public float[][][] ReadFloatArray3()
        {
            return ReadArray(ReadFloatArray2);
        }

        public float[][][][] ReadFloatArray4()
        {
            return ReadArray(ReadFloatArray3);
        }

        public SReader SkipString()
        {
            SkipBytes(ReadUShort());
            return this;
        }

        public string ReadString()
        {
            return Encoding.UTF8.GetString(ReadBytes(ReadUShort()));
        }

        public string readString()
        {
            return ReadString();
        }

        public void SkipBytes(int n)
        {
            Need(n);
            index += n;
        }

        /// <summary>
        /// count ints with no count before them.
        /// </summary>
        public int[] ReadInts(int count)
        {
            int[] ints = new int[count];
            for (int i = 0; i < count; i++)
            {
                ints[i] = ReadInt();
            }
            return ints;
        }

        private T[] ReadArray<T>(Func<T> read)
        {
            T[] array = new T[ReadUShort()];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = read();
            }
            return array;
        }

        // The next n bytes in the machine's byte order.
        private byte[] Number(int n)
        {
            byte[] bytes = ReadBytes(n);
            if (BitConverter.IsLittleEndian)
            {
                DataUtil.Reverse(ref bytes);
            }
            return bytes;
        }

        private void Need(int n)
        {
            if (n < 0 || index + n > length)
            {
                throw new EndOfStreamException("SReader: " + n + " bytes wanted at " + index + " of " + length);
            }
        }
    }
}
