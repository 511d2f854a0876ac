/// <summary>
/// The quest kind of a map hub that a campaign's scope names: the treasure chest gauge of the chest
/// event.
/// </summary>
public enum HubConnectorDataTypeDef
{
	TREAZURE_CHEST_GAUGE = GameDef.QUEST_CHEST_EVENT,
}
