/*
 * Runs a page-based tinkering tutorial. Init looks for a tinkering-screen loadout on a gadget that
 * has upgradeable parts, and its first upgradeable slot, then shows page 0. Page actions open the
 * real loadout, part selector and upgrade panels. At end of frame, proxy objects copy the layout
 * of the real buttons so the tutorial highlights sit on them. Finish records completion in the
 * user meta and hides the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BellaRenEx.TRoutines;
using TMPro;
using TinkeringUI;

public class TinkeringTutorialController : MonoBehaviour
{
	[SerializeField] private GameObject[]						tutorialPages		= null;
	[SerializeField] private LoadoutSlotSelectorButton			slotButtonProxy		= null;
	[SerializeField] private LoadoutPartSelectorElement			partSelectorProxy	= null;
	[SerializeField] private CanvasGroup						bgFade				= null;

	private LoadoutData		loadoutData		= null;
	private Slot			slotData		= null;
	private LoadoutSlotSelectorButton		slotButton		= null;
	private LoadoutPartSelectorElement		partSelector	= null;
	private int				slotIndex		= 0;

	/// <summary>
	/// Seconds during which ShowPageDelayed keeps every page hidden and the background faded out.
	/// </summary>
	private float			delay			= 2.5f;

	// -- Public Functions -------------------------------------
	public void Finish()
	{
		// The flag is added locally first, then the user meta is sent.
		LoginManager.user.meta.AddTinkeringTut();
		SingleMonoBehaviour<LoginManager>.instance.UpdateUserMeta();
		gameObject.SetActive(false);
	}

	public void Init()
	{
		ParseUpgradeTree();
		CanvasHider.SetAlpha1(bgFade);

		ShowPage(0);
	}

	public void OpenLoadoutPanel()
	{
		SingleMonoBehaviour<TinkeringPaperdollController>.instance.SetGadget(loadoutData.Gadget);
		SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.OpenLoadoutPanel(loadoutData);

		StartCoroutine(SetSlotButton());
	}

	public void OpenPartSelectorArea()
	{
		SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.OpenLoadoutPanel(slotData);

		StartCoroutine(SetPartSelector());
	}

	public void OpenPartUpgradePanel()
	{
		SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.OpenPartUpgradePanel(partSelector.part);
	}

	public void UpgradePart()
	{
		SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.PartUpgradePanel.Upgrade();
	}

	// -- Coroutine Functions -------------------------------------
	private IEnumerator SetSlotButton()
	{
		// Waits for the end of the frame, so the slot button is read after the panel opened in
		// this frame has run its updates.
		yield return new WaitForEndOfFrame();

		slotButton = SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.GetSlotButtonByIndex(slotIndex);
		slotButtonProxy.Label.SetText(slotButton.Label.text);
		slotButton.ForceHideNotification();

		RectTransform proxyT		= slotButtonProxy.transform as RectTransform;
		RectTransform slotT			= slotButton.transform as RectTransform;

		// Pivot and anchors are copied before the positions, so the positions are read in the same
		// layout space. localPosition is set last and wins.
		proxyT.pivot				= slotT.pivot;
		proxyT.anchorMin			= slotT.anchorMin;
		proxyT.anchorMax			= slotT.anchorMax;
		proxyT.anchoredPosition		= slotT.anchoredPosition;
		proxyT.position				= slotT.position;
		proxyT.localPosition		= slotT.localPosition;
		proxyT.sizeDelta			= slotT.sizeDelta;
	}

	private IEnumerator SetPartSelector()
	{
		yield return new WaitForEndOfFrame();

		// The tutorial always points at the first part element.
		partSelector = SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.GetPartSelectorElementByIndex(0);

		partSelectorProxy.transform.position	= partSelector.transform.position;
		partSelectorProxy.icon.sprite			= partSelector.icon.sprite;

		RectTransform proxyT					= partSelectorProxy.transform as RectTransform;
		RectTransform slotT						= partSelector.transform as RectTransform;

		proxyT.pivot							= slotT.pivot;
		proxyT.anchorMin						= slotT.anchorMin;
		proxyT.anchorMax						= slotT.anchorMax;
		proxyT.anchoredPosition					= slotT.anchoredPosition;
		proxyT.position							= slotT.position;
		proxyT.localPosition					= slotT.localPosition;
		proxyT.sizeDelta						= slotT.sizeDelta;
	}

	// -- Private Functions -------------------------------------
	private void ParseUpgradeTree()
	{
		loadoutData = GetLoadoutData();
		if(loadoutData == null)
		{
			Debug.LogError("No upgradeable loadoutdata found!");
		}
		else
		{
			slotData = GetSlotData();
			if(slotData == null)
			{
				Debug.LogError("No upgradeable slotdata found!");
			}
		}
	}

	private LoadoutData GetLoadoutData()
	{
		foreach(var gadget in SingleMonoBehaviour<TinkeringController>.instance.Gadgets)
		{
			// Only gadgets with parts ready to upgrade are considered, and the first loadout
			// marked for the tinkering screen is taken. A gadget without such a loadout is
			// skipped.
			if(gadget.CountReadyToUpgrade(true) > 0)
			{
				for(int j = 0; j < gadget.Loadouts.Count; j++)
				{
					if(gadget.Loadouts[j].ShowInTinkeringScreen)
					{
						return gadget.Loadouts[j];
					}
				}
			}
		}
		return null;
	}

	private Slot GetSlotData()
	{
		// Reset so an earlier run can't leave a stale index; SetSlotButton uses the index found
		// here.
		slotIndex = 0;
		for(int i = 0; i < loadoutData.Slots.Count; i++)
		{
			var slot = loadoutData.Slots[i];
			if(slot.CountReadyToUpgrade(true) > 0)
			{
				slotIndex = i;
				return slot;
			}
		}
		return null;
	}

	public void ShowPage(int index)
	{
		HideAllPages();
		// index must lie within tutorialPages.
		tutorialPages[index].SetActive(true);
	}

	public void ShowPageDelayed(int index)
	{
		StartCoroutine(DelayShow(index, delay));
	}

	private IEnumerator DelayShow(int index, float delay)
	{
		HideAllPages();

		// Example: with the default delay the background fades out over 0.25 s, no page shows for
		// 2.5 s, then the fade-in starts together with the page.
		TRoutine.StartAlphaFadeOutTween(ref bgFade, 0.25f, null);

		yield return new WaitForSeconds(delay);

		TRoutine.StartAlphaFadeInTween(ref bgFade, 0.25f, null);
		ShowPage(index);
	}

	private void HideAllPages()
	{
		for(int i = 0; i < tutorialPages.Length; i++)
		{
			tutorialPages[i].SetActive(false);
		}
	}
}
