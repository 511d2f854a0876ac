/*
 * Thin extension methods in namespace LinqWrapper. Each one passes its arguments unchanged to the
 * matching System.Linq.Enumerable method, so results, deferred or immediate evaluation and
 * exceptions are Enumerable's own. The class is partial and shares its name with the one that
 * holds Count in Linq.Arena.cs. A file that imports both LinqWrapper and System.Linq sees two
 * equal candidates, and its calls become ambiguous.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LinqWrapper
{
	/// <summary>
	/// The sequence operators that the files importing LinqWrapper use, over System.Linq.
	/// </summary>
	public static partial class Linq
	{
		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return Enumerable.Where(source, predicate);
		}

		public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			return Enumerable.Select(source, selector);
		}

		public static T[] ToArray<T>(this IEnumerable<T> source)
		{
			return Enumerable.ToArray(source);
		}

		public static List<T> ToList<T>(this IEnumerable<T> source)
		{
			return Enumerable.ToList(source);
		}

		/// <summary>
		/// A stable sort: elements with equal keys keep their source order.
		/// </summary>
		public static IOrderedEnumerable<T> OrderBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			return Enumerable.OrderBy(source, keySelector);
		}

		public static IOrderedEnumerable<T> OrderByDescending<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			return Enumerable.OrderByDescending(source, keySelector);
		}

		public static bool Any<T>(this IEnumerable<T> source)
		{
			return Enumerable.Any(source);
		}

		public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return Enumerable.Any(source, predicate);
		}

		/// <summary>
		/// Throws on an empty sequence; FirstOrDefault below returns the default instead, null or
		/// 0.
		/// </summary>
		public static T First<T>(this IEnumerable<T> source)
		{
			return Enumerable.First(source);
		}

		public static T FirstOrDefault<T>(this IEnumerable<T> source)
		{
			return Enumerable.FirstOrDefault(source);
		}

		public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return Enumerable.FirstOrDefault(source, predicate);
		}

		/// <summary>
		/// A count past the end returns every element, and zero or less returns none.
		/// </summary>
		public static IEnumerable<T> Take<T>(this IEnumerable<T> source, int count)
		{
			return Enumerable.Take(source, count);
		}

		public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return Enumerable.Count(source, predicate);
		}

		public static bool Contains<T>(this IEnumerable<T> source, T value)
		{
			return Enumerable.Contains(source, value);
		}
	}
}
