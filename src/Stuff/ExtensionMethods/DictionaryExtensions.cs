/*
 * Copies entries from another dictionary into this one; a null source is ignored, and keys already
 * present keep their current values.
 */
using System.Collections.Generic;

namespace Stuff.ExtensionMethods
{
	public static class DictionaryExtensions
	{
		public static void AddRange<T, S>(this Dictionary<T, S> source, Dictionary<T, S> collection)
		{
			if (collection == null)
			{
				return;
			}
			
			foreach (var item in collection)
			{
				if (!source.ContainsKey(item.Key))
				{
					source.Add(item.Key, item.Value);
				}
			}
		}
	}
}
