/// <summary>
/// A hero's job change level: NONE before the first job change, then 1, 2 ...
/// </summary>
public enum JobChangeLevel
{
	NONE = 0,
}
