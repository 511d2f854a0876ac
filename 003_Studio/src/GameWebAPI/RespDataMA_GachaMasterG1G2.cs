namespace GameWebAPI
{
	public class RespDataMA_GachaMasterG1G2
	{
		/// <summary>
		/// How a gacha state (state_1/state_2) is paid: point_type 2 game point (free gacha point),
		/// 3 paid point (CP, also its item_category), 5 an item such as a ticket.
		/// </summary>
		public enum PointType
		{
			GAME_POINT = 2,
			PAID_POINT = 3,
			ITEM = 5
		}
	}
}
