/*
 * Marks a battery meter child and exposes its serialized fill image to BatteryMeter.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class BatteryMeterChildObject : UIBehaviour
{
	public Image FillImage
	{
		get
		{
			return fillImage;
		}
	}

	[SerializeField, ReadOnly] private Image fillImage = null;
}
