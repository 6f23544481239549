/*
 * Checks that activating a quick-chat button opens its choice menu. Picking a menu element writes
 * the element's text and emote onto the button, shows the "on" icon and closes the menu. The
 * desktop variant's menu updates its own button in the same way.
 */
using SVGImporter;
using UnityEngine;
using Xunit;

/// <summary>
/// The quick-chat buttons and their menu of choices.
/// </summary>
public class QuickChatTests : SceneTest
{
	[Fact]
	public void ActivateOpensTheMenuWhoseElementSetsTheButtonThatThenStaysSet()
	{
		var button = StandIn.Spawn<CustomButtonController>("QuickChat");
		var desktop = StandIn.Spawn<CustomButtonControllerDesktop>("Desktop");
		button.IconOnAsset = desktop.IconOnAsset = ScriptableObject.CreateInstance<SVGAsset>();
		CustomButtonMenu menu = button.ChoiceMenu;
		// The menu starts hidden so the test can see Activate open it.
		menu.gameObject.SetActive(false);
		var element = StandIn.Spawn<CustomButtonMenuElement>("Hello", "{\"MessageText\": \"Hello!\", \"Emote\": \"smile\"}", menu.transform);
		// The element is linked to its menu by hand.
		element.CustomButtonMenu = menu;
		StandIn.Frame();

		button.Activate();
		Assert.True(menu.gameObject.activeSelf);
		element.Activate();
		Assert.False(menu.gameObject.activeSelf);
		Assert.Equal(("Hello!", Emote.smile, button.IconOnAsset), (button.CustomButtonText.text, button.emote, button.GetComponent<SVGImage>().vectorGraphics));
		// Once the button is set, activating it again does not reopen the menu.
		button.Activate();
		Assert.False(menu.gameObject.activeSelf);

		desktop.ChoiceMenu.UpdateButton("Hi", Emote.heart);
		Assert.Equal(("Hi", Emote.heart, desktop.IconOnAsset), (desktop.CustomButtonText.text, desktop.emote, desktop.Icon.vectorGraphics));
	}
}
