using System;

/// <summary>
/// Thrown for a game archive written by a newer version than this build reads.
/// </summary>
public class GameArchiveVersionException : Exception
{
	public GameArchiveVersionException(int version) : base("Unsupported game archive version " + version)
	{
	}
}
