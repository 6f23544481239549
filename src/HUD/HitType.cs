/// <summary>
/// The kinds of hit the HUD's accumulator elements show.
/// </summary>
public enum HitType
{
	RampageBlocksDestroyed,
}
