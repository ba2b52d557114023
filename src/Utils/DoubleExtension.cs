using System;

namespace Utils
{
	public static class DoubleExtension
	{
		/// <summary>
		/// A duration in seconds as its two largest units, e.g. "1d 2h", "3h 5m", "4m 10s", "7s".
		/// </summary>
		public static string toDateString(this double seconds)
		{
			var time = TimeSpan.FromSeconds(Math.Max(0, Math.Ceiling(seconds)));
			if (time.Days > 0)
			{
				return string.Format("{0}d {1}h", time.Days, time.Hours);
			}
			if (time.Hours > 0)
			{
				return string.Format("{0}h {1}m", time.Hours, time.Minutes);
			}
			if (time.Minutes > 0)
			{
				return string.Format("{0}m {1}s", time.Minutes, time.Seconds);
			}
			return string.Format("{0}s", time.Seconds);
		}

		public static DateTime unixtimeToDateTime(this double unixtime)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixtime).ToLocalTime();
		}

		public static DateTime toDate(this DateTime dateTime)
		{
			return dateTime.Date;
		}
	}
}
