using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The question dialog: hidden until Open, then Yes or No runs the answer's action.
/// </summary>
public class DialogBox : SingleMonoBehaviour<DialogBox>
{
	[SerializeField] private TextMeshProUGUI question = null;
	[SerializeField] private TextMeshProUGUI yesLabel = null;
	[SerializeField] private TextMeshProUGUI noLabel = null;
	[SerializeField] private Image icon = null;

	private Action onYes;
	private Action onNo;
	private bool closeOnAnswer;

	protected override void Awake()
	{
		base.Awake();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// With closeOnAnswer the dialog hides as it is answered; a null sprite shows no icon.
	/// </summary>
	public void Open(string text, Action yes, string yesText, Action no, string noText, bool closeOnAnswer, Sprite sprite)
	{
		(question.text, yesLabel.text, noLabel.text) = (text, yesText, noText);
		(onYes, onNo, this.closeOnAnswer) = (yes, no, closeOnAnswer);
		icon.sprite = sprite;
		icon.gameObject.SetActive(sprite != null);
		gameObject.SetActive(true);
	}

	public void Yes()
	{
		Answer(onYes);
	}

	public void No()
	{
		Answer(onNo);
	}

	private void Answer(Action action)
	{
		if (closeOnAnswer)
			gameObject.SetActive(false);
		action?.Invoke();
	}
}
