using UnityEngine;

/// <summary>
/// The battery drawing in the battery menu: its four meters, one per charge.
/// </summary>
public class BatteryView : MonoBehaviour
{
	public BatteryMeter[] BatteryMeters
	{
		get
		{
			return batteryMeters;
		}
	}

	[SerializeField] private BatteryMeter[] batteryMeters = null;
}
