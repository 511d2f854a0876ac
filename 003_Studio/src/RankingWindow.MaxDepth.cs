public partial class RankingWindow
{
    /// <summary>
    /// Depths added over the current scroll view's panel: an opened (stretched) row's own scroll
    /// view draws above the rows around it.
    /// </summary>
    public enum MaxDepth
    {
        CellStrech = 5,
    }
}
