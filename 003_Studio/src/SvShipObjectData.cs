/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvShipObjectData
{
	public int id;
	public SvShipObjectLevelData[] level;
	public string obj_name;
	public int obj_caption_uid;
}
