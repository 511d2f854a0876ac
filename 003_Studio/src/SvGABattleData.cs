/// <summary>Server data: a grand arena opponent, its parameters and the fleet of each round.</summary>
public class SvGABattleData
{
	public SvOpponentParam param;
	public SvGARoundData[] round_data;
}
