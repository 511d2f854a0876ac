using System;
using System.Collections.Generic;

namespace BitEnumExtension
{
	/// <summary>
	/// Reads a [Flags] enum value as the list of its single set flags.
	/// </summary>
	public static class BitEnum
	{
		/// <summary>
		/// The defined flags set in value, in ascending order; zero-valued names are left out.
		/// </summary>
		public static T[] ToEnumArray<T>(T value) where T : struct
		{
			long bits = Convert.ToInt64(value);
			var list = new List<T>();
			foreach (T flag in Enum.GetValues(typeof(T))) {
				long f = Convert.ToInt64(flag);
				if (f != 0 && (bits & f) == f && !list.Contains(flag)) {
					list.Add(flag);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// The names of the set flags joined by '|'.
		/// </summary>
		public static string GetEnumFlagString<T>(T value) where T : struct
		{
			return string.Join("|", Array.ConvertAll(ToEnumArray<T>(value), f => f.ToString()));
		}
	}
}
