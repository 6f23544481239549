/*
 * Drives one battery meter segment from a BatteryMeterStateSettings value.
 * UpdateBatteryMeterSettings stores the settings and reapplies the image, the gradient colours,
 * the MeterFill graphic and child visibility. The component getters look up their components on
 * first access and cache them. When the settings turn children on, the fill graphic comes from the
 * first child that has a FillImage; otherwise the meter's own Image is filled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;
using Sirenix.OdinInspector;

[RequireComponent(typeof(MeterFill))]
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(UIGradient))]
public class BatteryMeter : UIBehaviour
{
	public MeterFill MeterFill
	{
		get
		{
			if (meterFill == null)
			{
				meterFill = GetComponent<MeterFill>();
			}
			return meterFill;
		}
	}
	public BatteryMeterChildObject[] BatteryMeterChildObjects
	{
		get
		{
			if (batteryMeterChildObjects == null)
			{
				// The child array is filled once, on first access; later calls reuse it.
				batteryMeterChildObjects = GetComponentsInChildren<BatteryMeterChildObject>();
			}
			return batteryMeterChildObjects;
		}
	}
	public Image Image
	{
		get
		{
			if (image == null)
			{
				image = GetComponent<Image>();
			}
			return image;
		}
	}
	public UIGradient Gradient
	{
		get
		{
			if (gradient == null)
			{
				gradient = GetComponent<UIGradient>();
			}
			return gradient;
		}
	}

	private MeterFill meterFill = null;
	private BatteryMeterChildObject[] batteryMeterChildObjects = null;
	private Image image = null;
	private UIGradient gradient = null;

	[SerializeField, ReadOnly] private BatteryMeterStateSettings currentBatteryMeterStateSettings = default;

	public void UpdateBatteryMeterSettings(BatteryMeterStateSettings newBatteryMeterStateSettings)
	{
		currentBatteryMeterStateSettings = newBatteryMeterStateSettings;
		UpdateBatteryMeter();
	}

	private void UpdateBatteryMeter()
	{
		// Children are switched off first, then the settings are applied, then children are
		// switched back on only if the settings ask for it.
		ActivateChildrenGameObject(false);
		Image.enabled = currentBatteryMeterStateSettings.HasImage;
		Gradient.enabled = currentBatteryMeterStateSettings.HasGradient;
		// Colours are copied only while the gradient is enabled; a disabled gradient keeps its
		// previous colours.
		if (Gradient.enabled)
		{
			Gradient.m_color1 = currentBatteryMeterStateSettings.PrimaryGradientColor;
			Gradient.m_color2 = currentBatteryMeterStateSettings.SecondaryGradientColor;
		}
		SetFillGraphic(currentBatteryMeterStateSettings.ActivateChildrenObjects);
		ActivateChildrenGameObject(currentBatteryMeterStateSettings.ActivateChildrenObjects);
	}

	public void ActivateChildrenGameObject()
	{
		ActivateChildrenGameObject(currentBatteryMeterStateSettings.ActivateChildrenObjects);
	}

	private void ActivateChildrenGameObject(bool isActive)
	{
		BatteryMeterChildObjects.ToList().ForEach(cgo => cgo.gameObject.SetActive(isActive));
	}

	private void SetFillGraphic(bool isChildrenActive)
	{
		if (isChildrenActive)
		{
			// If no child has a FillImage, FillGraphic becomes null.
			BatteryMeterChildObject BatteryMeterFillChild = BatteryMeterChildObjects.ToList().Where(cgo => cgo.FillImage != null).FirstOrDefault();
			MeterFill.FillGraphic = BatteryMeterFillChild?.FillImage;
		}
		else
		{
			MeterFill.FillGraphic = Image;
		}
	}
}
