namespace GameWebAPI
{
	public class Defines
	{
		/// <summary>
		/// A gacha pack's tab_type; the numbers are those of GachaTabDef, which GachaUI casts it to.
		/// </summary>
		public enum GachaTabType
		{
			RARE = 1,
			FREE = 2
		}
	}
}
