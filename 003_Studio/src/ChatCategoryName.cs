/// <summary>
/// The names by which the chat server and the chat screens tell the message categories (rooms)
/// apart, one for each ChatCategory.
/// </summary>
public class ChatCategoryName
{
	public const string SYSTEM = "system";
	/// <summary>The group rooms (channels); the default room of the chat screens.</summary>
	public const string CHANNEL = "wg";
	public const string ALL = "all";
	public const string ALLIANCE = "alliance";

	/// <summary>The name of a category; null for ChatCategory.Max.</summary>
	public static string TypeToName(ChatCategory type)
	{
		switch (type)
		{
		case ChatCategory.System: return SYSTEM;
		case ChatCategory.Channel: return CHANNEL;
		case ChatCategory.All: return ALL;
		case ChatCategory.Alliance: return ALLIANCE;
		}
		return null;
	}
}
