public partial class RankingWindow
{
    /// <summary>
    /// The contents by tab index: RIVAL is the list of the players near the player's own rank, which
    /// shows no times.
    /// </summary>
    public enum ContentIndexDef
    {
        RIVAL = TabType.PlayerRanking,
    }
}
