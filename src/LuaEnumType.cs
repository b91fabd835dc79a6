/// <summary>
/// Members without a value follow the one before them: BBB becomes 2 after AAA = 1, and DDD becomes
/// 4 after CCC = 3.
/// </summary>
public enum LuaEnumType
{
	AAA = 1,
	BBB,
	CCC = 3,
	DDD
}
