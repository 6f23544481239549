using UnityEngine;

/// <summary>
/// The scene's light colour: a screen may tint it, and RestoreColor puts back the default.
/// </summary>
public class LightManager : SingleMonoBehaviour<LightManager>
{
	public Color defaultColor = Color.white;
	public Color color = Color.white;

	public void RestoreColor()
	{
		color = defaultColor;
	}
}
