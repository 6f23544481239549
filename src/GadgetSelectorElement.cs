/*
 * Toggle in the gadget selector: on Start it joins the parent toggle group and shows the gadget's
 * menu icon, and its upgrade badge shows while the gadget's ready-to-upgrade count is above zero.
 */
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GadgetSelectorElement : MonoBehaviour
{
	public TinkeringUI.Gadget Gadget;
	public SVGImage Icon;
	[SerializeField]
	private TinkeringUpgradeNotification upgradeNotification = null;
	private void Start()
	{
		var toggle = GetComponent<ExtensionsToggle>();
		toggle.group = GetComponentInParent<ExtensionsToggleGroup>();
		Icon.vectorGraphics = Gadget.Data.MenuIconSVG;
	}


	public void Initialize(TinkeringUI.Gadget gadget)
	{
		Gadget = gadget;
		RefreshNotification();

	}

	public void RefreshNotification()
	{
		upgradeNotification.gameObject.SetActive(Gadget.CountReadyToUpgrade(false) > 0);
	}
}
