/// <summary>
/// Contract for gathering source textures and sprite frames into one material; Aggregate takes
/// delegates for GUID-to-path, path-to-GUID and asset loading, and GetPackedMaterial reports errors
/// through errString.
/// </summary>
public interface ISpriteAggregator
{
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
    UnityEngine.Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }
    UnityEngine.Material GetPackedMaterial(out string errString);
    CSpriteFrame DefaultFrame { get; }
    void SetUVs(UnityEngine.Rect uvs);
    UnityEngine.GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}
