/*
 * Adds Count without a predicate to LinqWrapper.Linq, forwarding to Enumerable.Count.
 */
using System.Collections.Generic;
using System.Linq;

namespace LinqWrapper
{
	public static partial class Linq
	{
		public static int Count<T>(this IEnumerable<T> source)
		{
			return Enumerable.Count(source);
		}
	}
}
