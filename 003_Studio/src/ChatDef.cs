/// <summary>
/// The chat's fixed values.
/// </summary>
public class ChatDef
{
	/// <summary>A hero of this rarity or above that the player gets is told in the chat (timeline).</summary>
	public const int TIMELINE_COND_HERO_RARITY = GameDef.RARITY_5;
}
