/*
 * Resizes a list by removing items from the end or appending the fill value, so size 5 on a
 * three-item list appends two.
 */
using System.Collections.Generic;
using System.Linq;

namespace Stuff.ExtensionMethods
{
	public static class ListExtensions
	{
		public static void Resize<T>(this List<T> source, int size, T value)
		{
			if (size < source.Count)
			{
				source.RemoveRange(size, source.Count - size);
			}
			else if (size > source.Count)
			{
				int countToAdd = size - source.Count;
                for (var i = 0; i < countToAdd; i++)
				{
				    source.Add(value);
				}
			}
		}
	}
}
