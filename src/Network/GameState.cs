/// <summary>
/// The states of a match; the chat passes the state on to other players as a byte.
/// </summary>
public enum GameState : byte
{
}
