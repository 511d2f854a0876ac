/// <summary>
/// Hard map using series 8 for both series; its overrides only call the base.
/// </summary>
public class MapHardSecond : MapHard
{
	protected override int m_map_series
	{
		get
		{
			return 8;
		}
	}

	protected override int m_hard_map_series
	{
		get
		{
			return 8;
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
