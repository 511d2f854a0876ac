/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvResourceCpRateData
{
	public int cp;
	public int resource;
}
