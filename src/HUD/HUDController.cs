/// <summary>
/// The in-game HUD and its elements.
/// </summary>
public class HUDController : SingleMonoBehaviour<HUDController>
{
	public AccumulatorRampageElement AccumulatorRampageElement;
}
