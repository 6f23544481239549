/// <summary>
/// Four battery meter states, ordered Empty, Recharging, NotFull, Full.
/// </summary>
public enum BatteryMeterState
{
    Empty,
    Recharging,
    NotFull,
    Full
}
