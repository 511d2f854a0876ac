/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvLandmarkLevelData
{
	public int gold;
	public long time;
}
