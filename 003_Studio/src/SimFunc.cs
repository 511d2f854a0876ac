using System.Globalization;

/// <summary>
/// Helpers of the home port screens: how amounts and times left are written.
/// </summary>
public partial class SimFunc
{
	/// <summary>
	/// An amount with its thousands grouped, e.g. 12345 gives 12,345.
	/// </summary>
	public static string GetResourcesStr( long value )
	{
		return value.ToString( "#,0", CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// Seconds left as hours:minutes:seconds, e.g. 3725 gives 01:02:05; below zero shows 00:00:00.
	/// </summary>
	public static string GetTimeString( int sec )
	{
		if ( sec < 0 )
		{
			sec = 0;
		}
		return string.Format( "{0:00}:{1:00}:{2:00}", sec / 3600, ( sec / 60 ) % 60, sec % 60 );
	}
}
