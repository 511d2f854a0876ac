/// <summary>
/// The harbour of a normal sea chart; each chart (MapFirst, MapSecond, MapHard...) names its own
/// map series, and MapBase does the rest.
/// </summary>
public class MapNormal : MapBase
{
}
