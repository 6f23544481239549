/// <summary>
/// The loadout a loadout post saved.
/// </summary>
public class LoadoutResponse
{
	public LoadoutRecord loadout;
}
