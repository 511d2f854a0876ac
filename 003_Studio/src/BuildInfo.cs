/// <summary>
/// ビルド情報にアクセスするクラス
/// </summary>
public class BuildInfo : SingletonBase<BuildInfo>
{
}
