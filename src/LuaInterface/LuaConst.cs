namespace LuaInterface
{
    /// <summary>
    /// Where the Lua scripts are: the folder the Launcher unpacks them into.
    /// </summary>
    public class LuaConst
    {
        public static string LuaBasePath
        {
            get { return LuaUtil.DataPath + "Lua/"; }
        }

        // Lua-side wrap scripts
        public static string LuaWrapPath
        {
            get { return LuaBasePath + "Wrap/"; }
        }
    }
}
