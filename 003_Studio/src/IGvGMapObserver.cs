/// <summary>
/// Callback contract, notified when a location symbol on the map is clicked.
/// </summary>
public interface IGvGMapObserver
{
    void NotifyClick_Location(GvGSymbol symbol);
}
