/// <summary>
/// The item groups whose icon tags the shops show beside a price.
/// </summary>
public static partial class IconTagDef
{
	public static class Group
	{
		/// <summary>
		/// The gems, the currency every shop takes (ItemDef.CP).
		/// </summary>
		public const int COMMON = ItemDef.CP;
	}
}
