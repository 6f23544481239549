/// <summary>
/// A part as the player has it: its definition, whether the player owns it and its level.
/// </summary>
public class PartData
{
	public PartRecord Record;
	public bool Owned;
	public int Level;

	/// <summary>
	/// True when the player owns the part, it is below its top level and the credits pay the next.
	/// </summary>
	public bool ReadyToUpgrade => Owned && Level + 1 < Record.levels.Length && LoginManager.player.credits >= Record.levels[Level + 1].cost;

	public int GetNativeRarity()
	{
		return Record.rarity;
	}

	/// <summary>
	/// The part's rating of the stat at its level; null when the part has no rating for it.
	/// </summary>
	public int? GetStatAtCurrentLevel(GadgetData.StatType stat)
	{
		int[] ratings = Record.levels[Level].ratings;
		return (int)stat < ratings.Length ? ratings[(int)stat] : null;
	}
}
