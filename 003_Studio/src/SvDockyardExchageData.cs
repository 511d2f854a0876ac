/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvDockyardExchageData
{
	public int drawing_id;
	public int point;
}
