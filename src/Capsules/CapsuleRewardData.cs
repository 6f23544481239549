using UnityEngine;

/// <summary>
/// The settings of one capsule kind's rewards (bronze, silver, gold), made in the editor.
/// </summary>
public class CapsuleRewardData : ScriptableObject
{
	public CapsuleRewardRaritySettings capsuleRewardRaritySettings;
}
