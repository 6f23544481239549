using System;
using UnityEngine;

/// <summary>
/// A capsule reward's rarity and the colour that shows it.
/// </summary>
[Serializable]
public class CapsuleRewardRaritySettings
{
	public int RarityID;
	public Color RarityColor;
}
