/// <summary>
/// The loading of the queued asset bundles (AssetBundleLoad); while m_is_block is set (the debug
/// system page's BLOCK LOAD) no further file is loaded, so a slow load can be tried.
/// </summary>
public static class AssetBundleLoadRoutine
{
	public static bool m_is_block = false;
}
