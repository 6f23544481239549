using UnityEngine;
using SVGImporter;

/// <summary>
/// Series of buttons for each quickchat element
/// </summary>
public class CustomButtonControllerDesktop : CustomButtonController
{
	public SVGImage		Icon;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Hides the base Activate with 'new', so which one runs depends on the type the caller holds.
	/// </summary>
	public new void Activate()
	{
	}

	/// <summary>
	/// Always opens the choice menu, without checking isSet.
	/// </summary>
	public void ActivateMenu()
	{
		ChoiceMenu.Enable();
	}

	public override void SetButton(string msg, Emote emo)
	{
		CustomButtonText.text = msg;
		emote = emo;
		Icon.vectorGraphics = IconOnAsset;
		isSet = true;
	}
}
