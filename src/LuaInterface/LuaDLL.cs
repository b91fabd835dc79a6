/*
 * Declares the Lua thread status codes, from 1 to 5, plus delegates and a struct for reading
 * chunks and files.
 */
using System;

namespace LuaInterface
{
    public enum LuaThreadStatus
    {
        LUA_YIELD =1,
        LUA_ERRRUN =2,
        LUA_ERRSYNTAX =3,
        LUA_ERRMEM =4,
        LUA_ERRERR =5
    }

    /// <summary>
    /// Data and size are passed by ref, so each call to the reader can update both for its caller.
    /// </summary>
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);
    public delegate byte[] ReadLuaFile(string name);

    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }
}
