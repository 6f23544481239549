using UnityEngine;

/// <summary>
/// Shows and hides a UI subtree through its CanvasGroup, without deactivating its objects.
/// </summary>
public static class CanvasHider
{
	public static void Activate(CanvasGroup group)
	{
		group.alpha = 1f;
		group.interactable = true;
		group.blocksRaycasts = true;
	}

	public static void Deactivate(CanvasGroup group)
	{
		group.alpha = 0f;
		group.interactable = false;
		group.blocksRaycasts = false;
	}

	public static void SetAlpha1(CanvasGroup group)
	{
		group.alpha = 1f;
	}
}
