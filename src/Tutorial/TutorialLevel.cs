using UnityEngine;

/// <summary>
/// A tutorial level shipped with the game in Resources/Data/TutorialLevels, named after its file:
/// the level and its author.
/// </summary>
public class TutorialLevel : ScriptableObject
{
	public LevelRecord level;
	public ArenaOwnerRecord author;
}
