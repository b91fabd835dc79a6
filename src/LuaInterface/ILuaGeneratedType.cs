namespace LuaInterface
{
    /// <summary>
    /// Implemented by types that hand back a LuaTable through the single method below.
    /// </summary>
    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }
}
