using System;
using System.Security.Cryptography;
using System.Text;
using Renvonor;

namespace Race
{
    /// <summary>
    /// One request to the game's server. Lua writes the body with writePost* (SWriter's
    /// big-endian layout) and hands the request to GameHttp, which posts getPostData to
    /// domain + action and tries tryCount times, each within timeOut seconds.
    /// </summary>
    public class GameHttpRequest
    {
        private static uint lastMessageId;

        public int tryCount;
        public uint messageId;
        public string domain;
        public string action;
        public bool isPost;
        public bool isRefresh;
        public uint refreshRequestFlag;
        public long lastRsyncDt;
        // The body length written into the packet; writePost* keep it in step with the body.
        public int dataLength;
        public int clientVersion;
        public int timeOut;
        public int chanal;
        public string viewHistory = "";

        private SWriter body = SWriter.Create();
        private byte[] headData = new byte[0];

        /// <summary>
        /// A request with the next message id, posted, three tries of ten seconds each.
        /// </summary>
        public static GameHttpRequest create()
        {
            GameHttpRequest request = new GameHttpRequest();
            request.messageId = ++lastMessageId;
            request.isPost = true;
            request.tryCount = 3;
            request.timeOut = 10;
            return request;
        }

        public void writePostInt(int value)
        {
            body.WriteInt(value);
            dataLength = body.length;
        }

        public void writePostShort(short value)
        {
            body.WriteShort(value);
            dataLength = body.length;
        }

        public void writePostFloat(float value)
        {
            body.WriteFloat(value);
            dataLength = body.length;
        }

        public void writePostLong(long value)
        {
            body.WriteLong(value);
            dataLength = body.length;
        }

        // Two bytes, the UTF-16 code unit.
        public void writePostChar(char value)
        {
            body.WriteUShort(value);
            dataLength = body.length;
        }

        public void writePostByte(byte value)
        {
            body.WriteByte(value);
            dataLength = body.length;
        }

        public void writePostString(string value)
        {
            body.WriteString(value);
            dataLength = body.length;
        }

        /// <summary>
        /// The UTF-8 bytes gzipped (StringCompress), with a ushort count before them.
        /// </summary>
        public void writePostZipString(string value)
        {
            byte[] zipped = StringCompress.Compress(Encoding.UTF8.GetBytes(value));
            body.WriteUShort((ushort)zipped.Length);
            body.WriteBytes(zipped);
            dataLength = body.length;
        }

        /// <summary>
        /// Bytes that go first in the packet, before the request's own fields.
        /// </summary>
        public void setHeadData(byte[] data)
        {
            headData = data;
        }

        public void request()
        {
            GameHttp.GetInstance().addRequest(this);
            GameHttp.GetInstance().sendRequest();
        }

        /// <summary>
        /// The packet that is posted: the head data (ushort count), then the message id,
        /// clientVersion, chanal, lastRsyncDt, isRefresh, refreshRequestFlag, viewHistory,
        /// dataLength and the body as written, in SWriter's layout.
        /// </summary>
        public byte[] getPostData(uint id)
        {
            SWriter packet = SWriter.Create();
            packet.WriteUShort((ushort)headData.Length);
            packet.WriteBytes(headData);
            packet.WriteInt((int)id);
            packet.WriteInt(clientVersion);
            packet.WriteInt(chanal);
            packet.WriteLong(lastRsyncDt);
            packet.WriteBool(isRefresh);
            packet.WriteInt((int)refreshRequestFlag);
            packet.WriteString(viewHistory);
            packet.WriteInt(dataLength);
            packet.WriteBytes(body.GetData());
            return packet.GetData();
        }

        /// <summary>
        /// A new array holding first, then second.
        /// </summary>
        public byte[] copybyte(byte[] first, byte[] second)
        {
            byte[] all = new byte[first.Length + second.Length];
            Array.Copy(first, all, first.Length);
            Array.Copy(second, 0, all, first.Length, second.Length);
            return all;
        }

        /// <summary>
        /// MD5 of the UTF-8 bytes of text, as 32 lower-case hex digits.
        /// </summary>
        public string Md5Sum(string text)
        {
            return LuaInterface.LuaUtil.md5(text);
        }

        public string Md5Byte(byte[] data)
        {
            return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
        }
    }
}
