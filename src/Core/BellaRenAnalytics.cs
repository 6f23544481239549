using UnityEngine;

/// <summary>
/// Cohort analytics. There is no service here: each event is written to the log.
/// </summary>
public static class BellaRenAnalytics
{
	public static void SendCohortEvent(string eventName)
	{
		Debug.Log("Cohort event: " + eventName);
	}
}
