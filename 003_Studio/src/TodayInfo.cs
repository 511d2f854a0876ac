/// <summary>
/// Today's news, shown among the dialogs at the home port. Nothing hands it any news, so Check
/// ends at once and IsDone stays true.
/// </summary>
public static class TodayInfo
{
	private static bool s_done = true;

	public static bool IsDone()
	{
		return s_done;
	}

	public static void Check()
	{
		s_done = true;
	}
}
