/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvDefine
{
	public string key;
	public float value;
}
