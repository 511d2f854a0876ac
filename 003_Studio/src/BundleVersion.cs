/// <summary>
/// An empty singleton type that adds no members to SingletonBase.
/// </summary>
public class BundleVersion : SingletonBase<BundleVersion>
{
}
