using Renvonor;

namespace Race
{
    /// <summary>
    /// The answer to one GameHttpRequest, kept by GameHttp until Lua picks it up.
    /// </summary>
    public class GameHttpResponse
    {
        public long _statusCode;
        public bool _isSucceed;
        public uint _messageId;
        // The rest of the body after the fields below, for Lua to read.
        public SReader _binaryValue;
        public uint _contentLength;
        public long _serverTime;
        public int _resultState;
        public string _stateDesc;
        public long _lastRsyncDt;
        public int _refreshType;

        public static GameHttpResponse create(uint messageId, long statusCode, bool isSucceed)
        {
            GameHttpResponse response = new GameHttpResponse();
            response._messageId = messageId;
            response._statusCode = statusCode;
            response._isSucceed = isSucceed;
            return response;
        }

        /// <summary>
        /// Reads a body from the server, in SReader's layout: long serverTime, int resultState,
        /// string stateDesc, long lastRsyncDt, int refreshType, then the data for Lua.
        /// </summary>
        public void refreshWithData(byte[] data)
        {
            _contentLength = (uint)data.Length;
            SReader reader = SReader.Create(data);
            _serverTime = reader.ReadLong();
            _resultState = reader.ReadInt();
            _stateDesc = reader.ReadString();
            _lastRsyncDt = reader.ReadLong();
            _refreshType = reader.ReadInt();
            _binaryValue = reader;
        }
    }
}
