/// <summary>
/// A ship formation of the debug table (master table row), read like BtlShipFormationData.
/// </summary>
public class BtlShipFormationDebugData : BtlShipFormationData
{
}
