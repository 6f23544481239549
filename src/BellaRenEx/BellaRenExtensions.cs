using System.Collections.Generic;
using UnityEngine;

namespace BellaRenEx
{
	public static class BellaRenExtensions
	{
		/// <summary>
		/// Copies every entry of other into the dictionary, replacing values under the same key.
		/// </summary>
		public static void Merge<K, V>(this Dictionary<K, V> dictionary, Dictionary<K, V> other)
		{
			foreach (KeyValuePair<K, V> pair in other)
				dictionary[pair.Key] = pair.Value;
		}

		public static bool IsGreaterThanZero<T>(this T[] array)
		{
			return array != null && array.Length > 0;
		}

		public static void SetActiveIfInactive(this GameObject gameObject, bool active)
		{
			if (gameObject.activeSelf != active)
				gameObject.SetActive(active);
		}
	}
}
