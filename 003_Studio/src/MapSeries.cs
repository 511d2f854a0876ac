/*
 * Record that maps a series id to a list of map ids. It is serialized as the base record, then the
 * count, then each id, so TextRead must read fields in the same order TextWrite writes them.
 */
using System.IO;

/// ＠海域情報一覧
/// 各海域の識別IDを保持する

public partial class MapSeries:IdRecord
{
	private int m_map_num;
	private int[] m_map_ids;

	//コンストラクタ
	public MapSeries():base(null) {}
	public MapSeries(int id_,params int[] map_id):base(new IdKey(id_))
	{
		m_map_num = map_id.Length;
		m_map_ids = map_id;
	}

	/// <summary>書き込む</summary>
	public override void TextWrite(TextWriter tw)
	{
		base.TextWrite(tw);
		tw.WriteInt32(this.m_map_num);
		for (int i = 0; i < this.m_map_num; i++) 
		{
			tw.WriteInt32(this.m_map_ids[i]);
		}

	}
	/// <summary>読み込む</summary>
	public override void TextRead(TextReader tr)
	{
		base.TextRead(tr);
		this.m_map_num = tr.ReadInt32();
		this.m_map_ids = new int[this.m_map_num];
		for (int i = 0; i < this.m_map_num; i++) 
		{
			this.m_map_ids[i] = tr.ReadInt32();
		}
	}

	public int[] GetIds()
	{
		return m_map_ids;
	}

}
