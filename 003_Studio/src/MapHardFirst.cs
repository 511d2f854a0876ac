/// <summary>
/// Hard map using series 6 for both series; its overrides only call the base.
/// </summary>
public class MapHardFirst : MapHard
{
	protected override int m_map_series
	{
		get
		{
			return 6;
		}
	}

	protected override int m_hard_map_series
	{
		get
		{
			return 6;
		}
	}

	public override void InitLoad()
	{
		base.InitLoad();
	}

	public override void SetAreaData()
	{
		base.SetAreaData();
	}
}
