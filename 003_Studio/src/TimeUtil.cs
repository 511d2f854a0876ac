using System;

/// <summary>
/// Times of the game: the server sends them as Unix milliseconds, and Now is the server's clock
/// (TimeManager) as a date.
/// </summary>
public class TimeUtil
{
	public enum DATE_TYPE
	{
		DATE,
		DATETIME,
	}

	public enum TIME_TYPE
	{
		HHMMSS,
	}

	static readonly long s_max_millisec = (long)( DateTime.MaxValue - DateTime.UnixEpoch ).TotalMilliseconds;

	public static DateTime Now
	{
		get { return GetDateTime( TimeManager.CurrentTime, true ); }
	}

	/// <summary>
	/// A Unix time in milliseconds as a UTC date, or as a local date when isUtc is false; times
	/// past the last date (e.g. long.MaxValue for "no end") give DateTime.MaxValue.
	/// </summary>
	public static DateTime GetDateTime( long time, bool isUtc = false )
	{
		DateTime utc = ( time >= s_max_millisec ) ? DateTime.SpecifyKind( DateTime.MaxValue, DateTimeKind.Utc )
													: DateTime.UnixEpoch.AddMilliseconds( Math.Max( 0L, time ) );
		if ( isUtc || utc == DateTime.MaxValue )
		{
			return utc;
		}
		return utc.ToLocalTime();
	}

	public static string Date2String( DateTime date, DATE_TYPE type )
	{
		return date.ToString( type == DATE_TYPE.DATE ? "yyyy/M/d" : "yyyy/M/d H:mm" );
	}

	/// <summary>
	/// A count of seconds as hours:minutes:seconds, e.g. 3725 gives 01:02:05.
	/// </summary>
	public static string Time2String( long sec, TIME_TYPE type )
	{
		if ( sec < 0 )
		{
			sec = 0;
		}
		return string.Format( "{0:00}:{1:00}:{2:00}", sec / 3600, ( sec / 60 ) % 60, sec % 60 );
	}
}
