/// <summary>
/// The player states TeamPvp.setPlayerState hands to Lua: int constants, as it takes an int.
/// </summary>
public class TeamPlayerState
{
    public const int runing = 1;
    public const int dead = 2;
    public const int quit = 3;
}
