/// <summary>
/// Sprite of an inline icon that a tagged text (<icon=name>) shows in a UICustomLabel.
/// </summary>
public class UIIcon : UISprite
{
}
