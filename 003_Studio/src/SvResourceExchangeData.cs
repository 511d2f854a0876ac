/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvResourceExchangeData
{
	public int rate;
}
