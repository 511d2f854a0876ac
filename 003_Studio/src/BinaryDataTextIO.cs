/*
 * Writes and reads single values one per line: numbers in invariant culture, floats in round-trip
 * form, and strings with backslash, carriage return and line feed escaped so each stays on one
 * line. Values must be read back in the same order they were written.
 */
using System.Globalization;
using System.IO;

/// <summary>
/// The field writers and readers of BinaryData: one value a line, numbers in invariant form,
/// strings with their line breaks escaped.
/// </summary>
public static class BinaryDataTextIO
{
	public static void WriteInt32( this TextWriter tw, int value )
	{
		tw.WriteLine( value.ToString( CultureInfo.InvariantCulture ) );
	}

	public static void WriteFloat( this TextWriter tw, float value )
	{
		tw.WriteLine( value.ToString( "R", CultureInfo.InvariantCulture ) );
	}

	public static void WriteString( this TextWriter tw, string value )
	{
		// Backslashes are doubled first, so the backslash of the escapes added next is not doubled
		// again. A null string is written as an empty line.
		tw.WriteLine( ( value ?? string.Empty ).Replace( "\\", "\\\\" ).Replace( "\r", "\\r" ).Replace( "\n", "\\n" ) );
	}

	public static int ReadInt32( this TextReader tr )
	{
		return int.Parse( tr.ReadLine(), CultureInfo.InvariantCulture );
	}

	public static float ReadFloat( this TextReader tr )
	{
		return float.Parse( tr.ReadLine(), CultureInfo.InvariantCulture );
	}

	public static string ReadString( this TextReader tr )
	{
		string line = tr.ReadLine() ?? string.Empty;
		System.Text.StringBuilder sb = new System.Text.StringBuilder( line.Length );
		for ( int i = 0; i < line.Length; i++ )
		{
			if ( line[i] == '\\' && i + 1 < line.Length )
			{
				char c = line[++i];
				// An escaped n or r becomes a line break, and any other escaped character, such as
				// a second backslash, is kept as itself.
				sb.Append( c == 'n' ? '\n' : c == 'r' ? '\r' : c );
			}
			else
			{
				sb.Append( line[i] );
			}
		}
		return sb.ToString();
	}
}
