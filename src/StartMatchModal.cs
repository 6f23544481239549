/*
 * Fills a start-match dialog from a MenuElement: the game mode label and icon from its level, plus
 * the level name and author. It stores the callbacks that Submit and Close invoke.
 */
using System;
using ObleNor.Authoring;
using UnityEngine;
using TMPro;
using SVGImporter;

public class StartMatchModal : MonoBehaviour
{
	[SerializeField] private SVGImage			gameTypeIcon	= null;
	[SerializeField] private TextMeshProUGUI	gameTypeLabel	= null;
	[SerializeField] private TextMeshProUGUI	levelName		= null;
	[SerializeField] private TextMeshProUGUI	levelAuthor		= null;

	private Action onSubmit = null;
	private Action onClose  = null;

	public void Setup( MenuElement menuItem, Action onClick, Action onDismiss )
	{
		LevelRecord level = menuItem.activated;
		if(level != null)
		{
			GameMode mode = level.GetGameMode();
			gameTypeLabel?.SetText(SingleMonoBehaviour<ScoreManager>.instance.GetGameModeDescription(mode));
			int index = (int)mode;
			// The enum value indexes the icon array; modes beyond its length keep the current
			// icon.
			if(gameTypeIcon != null && index < SingleMonoBehaviour<UIManager>.instance.gameModeIcons.Length) gameTypeIcon.vectorGraphics = SingleMonoBehaviour<UIManager>.instance.gameModeIcons[(int)mode];
		}
		else
			Debug.LogError("No level data!");

		levelName.SetText(menuItem.name);
		ArenaOwnerRecord user = SingleMonoBehaviour<SaveLoadManager>.instance.GetUserRecord(menuItem.userID);
		// Falls back to "Anonymous" when no user record matches the element's user id.
		levelAuthor?.SetText(user != null ? user.name : "Anonymous");

		onSubmit = onClick;
		onClose  = onDismiss;
	}

	public void Submit()
	{
		// Does nothing until Setup has supplied a callback.
		onSubmit?.Invoke();
	}

	public void Close()
	{
		onClose?.Invoke();
	}
}
