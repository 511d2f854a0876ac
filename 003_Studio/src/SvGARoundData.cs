/// <summary>Server data: one round of a grand arena match, its fleet and its random seed.</summary>
public class SvGARoundData
{
	public int round;
	public SvShipAllData[] party;
	public int rand_seed;
}
