/// <summary>
/// Contract exposing a game object with its animation states, anchor, color and animation support.
/// </summary>
public interface ISpritePackable
{
    UnityEngine.GameObject gameObject { get; }
    TextureAnim[] States { get; set; }
    SpriteRoot.ANCHOR_METHOD Anchor { get; }
    UnityEngine.Color Color { get; set; }
    bool SupportsArbitraryAnimations { get; }
}
