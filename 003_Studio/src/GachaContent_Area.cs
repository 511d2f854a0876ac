/// <summary>
/// Area gacha content: reports GachaTypeDef.Area and leaves adding packs, applying packs and
/// content updates as no-ops.
/// </summary>
public class GachaContent_Area : GachaContentBase
{
	public GachaContent_Area()
	{
	}

	public override void AddGachaPack(SvGachaPack pack)
	{
	}

	public override void ApplyGachaPack()
	{
	}

	public override void UpdateContent()
	{
	}

	public override GachaTypeDef GachaContentType
	{
		get
		{
			return GachaTypeDef.Area;
		}
	}
}
