namespace Scout
{
	/// <summary>
	/// The resource a shop lineup is paid with (resource_type of the lineup data). Gold, Food and
	/// Gem keep the order of RESOURCE_TYPE.
	/// </summary>
	public enum ReqResource
	{
		Gold,
		Food,
		Gem,
		GachaPoint,
		DecoPoint,
		PeridotPoint,
		TravelPoint,
		DockyardPoint
	}
}
