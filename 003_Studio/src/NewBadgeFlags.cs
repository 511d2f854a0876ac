/// <summary>
/// The bits of the player's news badges (UserDataManager.NewBadgeFlags); SimNewBadgeManager walks
/// them from NewMailBox up. The values are those the screens clear: the present box 1, the
/// missions 4|8, the shop 32, the arena log 64, the guild 128|256.
/// </summary>
public enum NewBadgeFlags
{
	NewMailBox = 1,
	NewPVP = 2,
	MissionHison = 4,
	GoodsSupplyMission = 8,
	NewFriendApply = 16,
	Shop = 32,
	ArenaHison = 64,
	GuildChat = 128,
	GuildJoinRequest = 256,
}
