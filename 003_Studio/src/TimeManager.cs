using UnityEngine;

/// <summary>
/// The server's clock in milliseconds: ServerTime is the time the server last reported, and
/// CurrentTime moves it on by the real time passed since then.
/// </summary>
public class TimeManager
{
	static long s_server_time = 0;
	static float s_received_at = 0f;

	public static long ServerTime
	{
		get { return s_server_time; }
		set {
			s_server_time = value;
			s_received_at = Time.realtimeSinceStartup;
		}
	}

	public static long CurrentTime
	{
		get { return s_server_time + (long)((Time.realtimeSinceStartup - s_received_at) * 1000f); }
	}
}
