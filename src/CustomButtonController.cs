using UnityEngine;
using SVGImporter;
using TMPro;

/// <summary>
/// Series of buttons for each quickchat element
/// </summary>
public class CustomButtonController : ChatEmoteButton {
	public CustomButtonMenu ChoiceMenu;

	public SVGAsset	IconOnAsset;
	public TextMeshProUGUI	CustomButtonText;
	private SVGImage		icon;

	protected bool isSet = false;

	// Use this for initialization
	void Start ()
	{
		// icon is only set in Start, so it is null before the first frame.
		icon = GetComponent<SVGImage>();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void Activate()
	{	
		// Once isSet is true, Activate does nothing; before that it opens the choice menu.
		if(isSet){

		}
		else{
			ChoiceMenu.Enable();
		}
	}

	public virtual void SetButton(string msg, Emote emo)
	{
		CustomButtonText.text = msg;
		emote = emo;
		icon.vectorGraphics = IconOnAsset;
		isSet = true;
	}
}
