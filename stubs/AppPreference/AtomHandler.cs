// Stand-in for the invitation SDK's AtomHandler: the native side would read the link the app was
// opened with; no such link arrives on this machine, so nothing is analysed.
public static class AtomHandler
{
	public static bool AnalyzeCustomScheme()
	{
		return false;
	}

	public static bool IsReady()
	{
		return false;
	}
}
