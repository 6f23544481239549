/*
 * Serializable settings for one battery meter state: which state it is, whether children and an
 * image show, and an optional two-colour gradient.
 */
using UnityEngine;

[System.Serializable]
public struct BatteryMeterStateSettings
{
    public BatteryMeterState BatteryMeterStateType;
    public bool ActivateChildrenObjects;
    public bool HasImage;
    public bool HasGradient;
    public Color PrimaryGradientColor;
    public Color SecondaryGradientColor;

    public int BatteryMeterStateTypeID
    {
        get { return (int) BatteryMeterStateType; }
    }
}
