/// <summary>
/// A level's game mode, stored as one byte in the game archive; its names are not part of this code.
/// </summary>
public enum GameMode : byte
{
}
