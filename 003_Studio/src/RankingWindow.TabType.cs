public partial class RankingWindow
{
    /// <summary>
    /// Tab indices matching the toggles that Load wires; Max counts the four tabs.
    /// </summary>
    public class TabType
    {
        public const int TotalRanking = 0;

        public const int PlayerRanking = 1;

        public const int Reward = 2;

        public const int PrevRanking = 3;

        public const int Max = 4;
    }
}
