/// <summary>
/// Holds fixed strings for the build time, version, revision, branch and asset bundle version.
/// </summary>
public class BuildTime
{
    public static readonly string BUILD_TIME = "xx/xx/xx xx:xx:xx";
    public static readonly string BUILD_VERSION = "1.0.80";
	public static readonly string BUILD_REVISION = "0";
	public static readonly string BUILD_BRANCH = ".";
	
	public static readonly string ASSETBUNDLE_VERSION = "1.0.80";
}
