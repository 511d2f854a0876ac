/// <summary>
/// Map that uses series 1 with hard series 6; its overrides only call the base.
/// </summary>
public class MapFirst : MapNormal
{
	protected override int m_map_series
	{
		get
		{
			return 1;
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
