/// <summary>
/// What the top bar shows for the window on screen.
/// </summary>
public enum TopBarConfiguration
{
	None,
	CreditsCrystals
}
