/*
 * Extension helpers: run an action on each element of a sequence, find an item's array index (-1
 * when absent), and read a GameObject's active flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension methods used across namespaces.
/// </summary>
public static class Extensions
{
	public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
	{
		foreach (T item in items)
			action(item);
	}

	public static int FindIndexObject<T>(this T[] array, T item)
	{
		return Array.IndexOf(array, item);
	}

	/// <summary>
	/// Reads activeSelf, so a child of an inactive parent still gives true.
	/// </summary>
	public static bool GetActive(this GameObject gameObject)
	{
		return gameObject.activeSelf;
	}
}
