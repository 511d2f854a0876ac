namespace GlobalDefine
{
	/// <summary>
	/// What a quest's special reward is, as its item category (GameDef.PRIZE_TYPE_*).
	/// </summary>
	public static class RewardKind
	{
		public const int REWARD_SHIP = GameDef.PRIZE_TYPE_SHIP;
		public const int REWARD_HERO = GameDef.PRIZE_TYPE_HERO;
		public const int REWARD_INVITE_TICKET = GameDef.PRIZE_TYPE_GACHA_TICKET;
	}
}
