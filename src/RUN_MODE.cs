/// <summary>
/// Six run modes numbered 0 to 5 in order, with LEARNING as the zero default.
/// </summary>
public enum RUN_MODE
{
	LEARNING = 0,
	ACTIVE = 1,
	UNREADY = 2,
	TRAINING = 3,
	SAVING = 4,
	DEBUG = 5
}
