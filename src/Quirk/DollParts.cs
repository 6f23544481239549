/// <summary>
/// The avatar's body slots that items are worn in.
/// </summary>
public enum DollParts
{
	Hat,
	Face,
	Feet,
	Torso,
	Pants,
	Accessory1,
	Backpack,
	Hair,
	FacialHair,
	Hands,
	Accessory2
}
