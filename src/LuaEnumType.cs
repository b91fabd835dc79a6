public enum LuaEnumType
{
	/// <summary>
	/// Values run from 1 to 4: BBB is implicitly 2 and DDD is implicitly 4.
	/// </summary>
	AAA = 1,
	BBB,
	CCC = 3,
	DDD
}
