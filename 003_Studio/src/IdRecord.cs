using System.IO;

/// <summary>
/// A data table record found by one id; the id is saved before the record's own fields.
/// </summary>
public class IdRecord : BinaryData
{
	protected IdKey m_key;

	public IdRecord( IdKey key )
	{
		m_key = key;
	}

	public override void TextWrite( TextWriter tw )
	{
		tw.WriteInt32( m_key != null ? m_key.id : 0 );
	}

	public override void TextRead( TextReader tr )
	{
		m_key = new IdKey( tr.ReadInt32() );
	}
}
