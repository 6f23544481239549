using UnityEngine;

/// <summary>
/// Scores and game modes: the description of each game mode, by its number.
/// </summary>
public class ScoreManager : SingleMonoBehaviour<ScoreManager>
{
	[SerializeField]
	string[] gameModeDescriptions = new string[0];

	/// <summary>
	/// The mode's description, or its number when it has none.
	/// </summary>
	public string GetGameModeDescription(GameMode mode)
	{
		int index = (int)mode;
		return index < gameModeDescriptions.Length ? gameModeDescriptions[index] : index.ToString();
	}
}
