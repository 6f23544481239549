/// <summary>
/// The player's gadgets, and the parts held with their levels.
/// </summary>
public class GadgetsResponse
{
	public string[] gadgets;
	public PlayerPartRecord[] parts;
}
