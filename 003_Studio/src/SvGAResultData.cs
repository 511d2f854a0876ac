/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvGAResultData
{
	public int my_rank;
	public int my_rank_point;
	public int my_rank_before;
	public int my_rank_point_before;
	public int my_peridot_point_before;
	public int my_peridot_point;
}
