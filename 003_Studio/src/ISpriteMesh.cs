/// <summary>
/// Contract for the mesh behind a sprite: it exposes texture, material, vertices and one or two UV
/// sets, and refreshes vertices, UVs, colors and visibility on request.
/// </summary>
public interface ISpriteMesh
{
    SpriteRoot sprite { get; set; }
    UnityEngine.Texture texture { get; }
    UnityEngine.Material material { get; }
    UnityEngine.Vector3[] vertices { get; }
    UnityEngine.Vector2[] uvs { get; }
    UnityEngine.Vector2[] uvs2 { get; }
    bool UseUV2 { get; set; }
    void Init();
    void UpdateVerts();
    void UpdateUVs();
    void UpdateColors(UnityEngine.Color color);
    void Hide(bool tf);
    bool IsHidden();
}
