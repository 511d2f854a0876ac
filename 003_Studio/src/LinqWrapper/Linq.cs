using System;
using System.Collections.Generic;

namespace LinqWrapper
{
	/// <summary>
	/// The sequence queries that the files call, statically (Linq.Where(list, ...)) or as extensions
	/// (list.Where(...)) under "using LinqWrapper;", as System.Linq gives them.
	/// </summary>
	public static class Linq
	{
		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return System.Linq.Enumerable.Where(source, predicate);
		}

		public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			return System.Linq.Enumerable.Select(source, selector);
		}

		public static IEnumerable<T> OrderBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			return System.Linq.Enumerable.OrderBy(source, keySelector);
		}

		public static IEnumerable<T> Take<T>(this IEnumerable<T> source, int count)
		{
			return System.Linq.Enumerable.Take(source, count);
		}

		public static T[] ToArray<T>(this IEnumerable<T> source)
		{
			return System.Linq.Enumerable.ToArray(source);
		}

		public static List<T> ToList<T>(this IEnumerable<T> source)
		{
			return System.Linq.Enumerable.ToList(source);
		}

		public static T First<T>(this IEnumerable<T> source)
		{
			return System.Linq.Enumerable.First(source);
		}

		public static T First<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return System.Linq.Enumerable.First(source, predicate);
		}

		public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return System.Linq.Enumerable.FirstOrDefault(source, predicate);
		}

		public static bool Any<T>(this IEnumerable<T> source)
		{
			return System.Linq.Enumerable.Any(source);
		}

		public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return System.Linq.Enumerable.Any(source, predicate);
		}

		public static int Count<T>(this IEnumerable<T> source)
		{
			return System.Linq.Enumerable.Count(source);
		}
	}
}
