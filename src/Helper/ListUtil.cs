/*
 * Returns an action that passes the next list item to a callback on each call, wrapping to the
 * start.
 */
using System;
using System.Collections.Generic;

namespace HardwarePack.MockSystem.Helper
{
	public static class ListUtil
	{
		public static Action IterateItem<T>(this IReadOnlyList<T> list, int startIndex, Action<T> action)
		{
			// An empty list makes this modulo divide by zero and throw.
			var index = startIndex % list.Count;

			return () =>
			{
				action(list[index]);
				index = (index + 1) % list.Count;
			};
		}
	}
}
