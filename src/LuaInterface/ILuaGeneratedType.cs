/*
 * Contract whose single method returns a LuaTable from the implementing object.
 */
namespace LuaInterface
{
    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }
}
