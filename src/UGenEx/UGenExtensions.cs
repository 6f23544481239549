/*
 * Small extension helpers on strings, arrays, lists and sequences that wrap framework calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UGenEx
{
	public static class UGenExtensions
	{
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static bool IsNullOrEmpty<T>(this T[] array)
		{
			// A null array gives true, the same as a zero-length one.
			return array == null || array.Length == 0;
		}

		public static bool BeginsWith(this string value, string prefix)
		{
			// Ordinal compares chars exactly: case-sensitive and independent of the current
			// culture.
			return value.StartsWith(prefix, StringComparison.Ordinal);
		}

		public static void AddIfAbsent<T>(this List<T> list, T item)
		{
			if (!list.Contains(item))
				list.Add(item);
		}

		/// <summary>
		/// The first element, or the default value when there is none.
		/// </summary>
		public static T FirstElement<T>(this IEnumerable<T> items)
		{
			return items.FirstOrDefault();
		}
	}
}
