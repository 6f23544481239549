/// <summary>
/// What the rampage element shows for one hit: its kind and the player's blocks destroyed in the
/// rampage so far, as "N\nblocks".
/// </summary>
public class AccumulatorRampageData
{
	public HitType hitType;
	public string blocksDestroyed;

	public AccumulatorRampageData(HitType hitType, PlayerCharacter playerCharacter)
	{
		this.hitType = hitType;
		blocksDestroyed = MiniGame.Rampage.instance.GetBlocksDestroyed(playerCharacter) + "\nblocks";
	}
}
