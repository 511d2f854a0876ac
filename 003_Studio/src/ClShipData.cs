/// <summary>
/// A ship (master table row): its kind, name, texts and sortie line.
/// </summary>
public class ClShipData
{
	public DataTableKey key;

	public BTL_SHIP_TYPE ship_type;
	public BTL_SHIP_NAME ship_name;
	public int ship_type_name_uid;				// 船種名テキストID
	public int ship_type_text_uid;
	public int ship_caption_uid;				// 説明テキストID
	public int design_drawing_uid;				// 設計図の説明テキストID
	public string category_icon_name;
	public BTL_SORTIE_LINE_TYPE sortie_line_type;
	public int not_jump;						// 1なら乗り込めない
	public int push;							// 1なら押される
}
