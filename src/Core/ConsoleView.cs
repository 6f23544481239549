/// <summary>
/// The in-game console window.
/// </summary>
public class ConsoleView : SingleMonoBehaviour<ConsoleView>
{
	public ConsoleLog console;
}
