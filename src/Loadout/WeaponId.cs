/// <summary>
/// The weapons a player fights with; Loadout.Stats.GetConfig maps each to its gadget's stats.
/// </summary>
public enum WeaponId
{
	melee,
	bazooka,
	potatoGun
}
