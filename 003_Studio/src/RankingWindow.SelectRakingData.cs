public partial class RankingWindow
{
    /// <summary>
    /// Snapshot of one selectable ranking; Start and End are the server times that IsOpenedRanking
    /// and CanRankingChange test.
    /// </summary>
    private class SelectRakingData
    {
        public int ID { get; private set; }

        public string Name { get; private set; }

        public int CtType { get; private set; }

        public int CtID { get; private set; }

        public long Start { get; private set; }

        public long End { get; private set; }

        public bool IsGuild { get; private set; }

        public bool UseStrech { get; private set; }

        /// <summary>
        /// Stretch cells are turned on only for player rankings, not guild rankings, whose ct_type
        /// is 0.
        /// </summary>
        public SelectRakingData(SvRankingData rank_data, bool is_guild)
            : this(rank_data.id, rank_data.name, rank_data.ct_type, rank_data.ct_id, rank_data.start, rank_data.end, is_guild, !is_guild && rank_data.ct_type == 0)
        {
        }

        public SelectRakingData(int id, string name, int ct_type, int ct_id, long start, long end, bool is_guild, bool use_strech)
        {
            ID = id;
            Name = name;
            CtType = ct_type;
            CtID = ct_id;
            Start = start;
            End = end;
            IsGuild = is_guild;
            UseStrech = use_strech;
        }
    }
}
