namespace League
{
	/// <summary>
	/// リーグ関係の定義
	/// </summary>
	public static class Define
	{
		// 固定背景スプライト名
		public static readonly string[] FIXED_BG_SPRITE = new string[] { "league_ornament_02", "league_ornament_02_g" };
	}
}
