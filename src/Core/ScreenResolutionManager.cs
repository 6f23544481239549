using UnityEngine;

/// <summary>
/// Applies a chosen resolution to the screen, keeping its fullscreen mode.
/// </summary>
public static class ScreenResolutionManager
{
	public static void SetResolution(Resolution resolution)
	{
		Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
	}
}
