/// <summary>
/// Dialog kinds, numbered 0 to 12 without gaps; the PvP and grand arena league results are separate
/// kinds (5 and 6).
/// </summary>
public enum InsertionDialogType : int
{
    CpShopOffer = 0,
    ComebackLoginBonus = 1,
    LoginBonus = 2,
    HelpedInfo = 3,
    TodaysNews = 4,
    LeagueResult_PvP = 5,
    LeagueResult_GA = 6,
    SpecialQuest = 7,
    RentalInfo = 8,
    GuildChainRankingReward = 9,
    GuildGvGTermResult = 10,
    GuildGvGSeasonResult = 11,
    LoginDrama = 12,
}
