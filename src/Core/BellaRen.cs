using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers. Analytics has no service here: each event is written to the log.
/// </summary>
public static class BellaRen
{
	/// <summary>
	/// Headers that identify the signed-in session; set at sign-in and sent with every request.
	/// </summary>
	public static Dictionary<string, string> lorrenHeaders = new Dictionary<string, string>();

	public static void GALogEvent(string eventName)
	{
		Debug.Log("Analytics event: " + eventName);
	}

	public static void GALogEvent(string eventName, long value)
	{
		Debug.Log("Analytics event: " + eventName + " = " + value);
	}

	/// <summary>
	/// Logs the event only while it has been logged fewer than maxCount times on this device.
	/// </summary>
	public static void GALogEventWithMaxLimit(string eventName, int maxCount)
	{
		string key = "GAEventCount_" + eventName;
		int count = PlayerPrefs.GetInt(key, 0);
		if (count >= maxCount)
			return;
		PlayerPrefs.SetInt(key, count + 1);
		GALogEvent(eventName);
	}

	public static void GALogScreen(string screenName)
	{
		Debug.Log("Analytics screen: " + screenName);
	}

	public static void GaLogScreenCommons()
	{
		GALogScreen("Commons");
	}

	public static bool IsNullOrEmpty(string value)
	{
		return string.IsNullOrEmpty(value);
	}

	public static bool IsNullOrEmpty<T>(T[] array)
	{
		return array == null || array.Length == 0;
	}

	/// <summary>
	/// Builds a form from name/value pairs; an array value becomes one repeated field per element.
	/// </summary>
	public static WWWForm Form(params object[] namesAndValues)
	{
		WWWForm form = new WWWForm();
		for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
		{
			string name = (string)namesAndValues[i];
			object value = namesAndValues[i + 1];
			if (value is int number)
				form.AddField(name, number);
			else if (value is System.Collections.IEnumerable values && !(value is string))
				foreach (object item in values)
					form.AddField(name, item.ToString());
			else
				form.AddField(name, value?.ToString() ?? "");
		}
		return form;
	}

	/// <summary>
	/// A small form body for posts that carry no fields of their own.
	/// </summary>
	public static byte[] GetDummyWWWFormData()
	{
		WWWForm form = new WWWForm();
		form.AddField("dummy", 0);
		return form.data;
	}

	public static int RoundToInt(float value)
	{
		return Mathf.RoundToInt(value);
	}

	public static T SelectRandom<T>(T[] items)
	{
		return items[Random.Range(0, items.Length)];
	}
}
