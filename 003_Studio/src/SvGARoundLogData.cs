/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvGARoundLogData
{
	public int rand_seed;
	public int start_frame;
	public int end_frame;
	public int result;
	public SvShipAllData[] attack_party;
	public SvShipAllData[] defence_party;
}
