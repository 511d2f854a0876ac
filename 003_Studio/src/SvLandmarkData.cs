/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvLandmarkData
{
	public int id;
	public SvLandmarkLevelData[] level;
}
