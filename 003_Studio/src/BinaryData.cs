using System.IO;

/// <summary>
/// A record of the data tables, saved and read back field by field in one fixed order.
/// </summary>
public abstract class BinaryData
{
	public virtual void TextWrite( TextWriter tw )
	{
	}

	public virtual void TextRead( TextReader tr )
	{
	}
}
