/// <summary>
/// A voice of a voice set (master table row, found by voice set and voice kind).
/// </summary>
public class VoiceData
{
	public DataTableKey key;

	public int sub_id;							// ボイスの種類
	public string sound_name;
}
