/// <summary>
/// Fifteen resource kinds, valued zero to fourteen by declaration order.
/// </summary>
public enum ConsumeType
{
	CP,
	Gold,
	Food,
	Stamina,
	Time,
	PvPCost,
	GACost,
	GachaPoint,
	DecoPoint,
	PeridotPoint,
	TravelPoint,
	CommonGuildPoint,
	PlayerGuildPoint,
	DockyardPoint,
	RaidKey
}
