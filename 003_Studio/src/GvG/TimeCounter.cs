/*
 * Counts down to an absolute target time in milliseconds, measured against
 * TimeManager.CurrentTime, and must be polled with Update. Update splits the remaining time into
 * hour, minute and second fields until the target passes.
 */
using System;
using UnityEngine;

namespace GvG
{
	public class TimeCounter
	{
		public int left_hour;
		public int left_min;
		public int left_sec;
		long time_destination;

		bool time_reached;

		event System.Action eventTimeReached;


		public TimeCounter(long time_destination)
		{
			this.time_reached = false;
			this.time_destination = time_destination;
		}

		public long TotalMillisec
		{
			get
			{
				return this.time_destination - TimeManager.CurrentTime;
			}
		}

		public int TotalSeconds
		{
			get
			{
				return (int)(TotalMillisec / 1000);
			}
		}

		public void AddTimeReachEvent(System.Action callback)
		{
			eventTimeReached += callback;
		}

		public void Update()
		{
			var time_lag = this.time_destination - TimeManager.CurrentTime;

			if(time_lag <= 0)
			{
				time_lag = 0;

				time_reached = true;

				if(eventTimeReached != null)
				{
					eventTimeReached();
					// Clearing after the call makes each callback fire once. One added later fires
					// on the next Update, since the lag stays at or below zero.
					eventTimeReached = null;
				}
			}

			if(!this.time_reached)
			{
				var time_span = TimeSpan.FromMilliseconds(time_lag);
				this.left_hour = time_span.Hours;
				this.left_min = time_span.Minutes;
				this.left_sec = time_span.Seconds;
			}
		}
	}
}
