using UnityEngine;

/// <summary>
/// The bar above the menus that shows the player's credits and crystals.
/// </summary>
public class TopBar : PersistantSingletonMonobehaviour<TopBar>
{
	/// <summary>
	/// Shows the bar for the given window, or hides it with TopBarConfiguration.None.
	/// </summary>
	public void Set(TopBarConfiguration configuration, MonoBehaviour window)
	{
		gameObject.SetActive(configuration != TopBarConfiguration.None);
	}
}
