/*
 * Builds one toggle button per TinkeringController gadget and selects the first gadget. Changes in
 * the toggle group are forwarded to View.SelectGadget. Initialize destroys any earlier buttons
 * before rebuilding, so it can be called again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GadgetSelectorView : MonoBehaviour
{
	public GadgetSelectorElement	ButtonPrefab;
	public GameObject				ButtonParent;

	public ExtensionsToggleGroup ToggleGroup;
	public TinkeringMainPanelView View;

	private List<GadgetSelectorElement>	elements = new List<GadgetSelectorElement>();

	private void Start()
	{
		ToggleGroup.onToggleGroupChanged.AddListener(HandleToggle);
	}

	public void Initialize()
	{
		ClearElements();

		for(int i = 0; i < SingleMonoBehaviour<TinkeringController>.instance.Gadgets.Length; i++)
		{
			GameObject go = Instantiate(ButtonPrefab.gameObject, ButtonParent.transform, false);
			GadgetSelectorElement element = go.GetComponent<GadgetSelectorElement>();
			element.Initialize(SingleMonoBehaviour<TinkeringController>.instance.Gadgets[i]);
			if(i == 0)
				View.SelectGadget(SingleMonoBehaviour<TinkeringController>.instance.Gadgets[i]);
			elements.Add(element);
		}

		// Needs at least one gadget; with none, elements[0] is out of range.
		elements[0].GetComponent<ExtensionsToggle>().isOn = true;
		SingleMonoBehaviour<TinkeringPaperdollController>.instance.SetHammer();
	}

	public void Refresh()
	{
		for(int i = 0; i < elements.Count; i++) elements[i].RefreshNotification();
	}

	public void SelectFirstGadget()
	{
		View.SelectGadget(ToggleGroup.FirstToggle.GetComponent<GadgetSelectorElement>().Gadget);
		ToggleGroup.SetFirstToggle();
	}

	public void HandleToggle(bool anyon)
	{
		// Only acts when a toggle is on; a change that leaves none selected is ignored.
		if(anyon)
		{
			View.SelectGadget(ToggleGroup.SelectedToggle.GetComponent<GadgetSelectorElement>().Gadget);
		}
	}

	private void ClearElements()
	{
		if(elements != null)
		{
			// Destroy is deferred, so the list is cleared afterwards rather than during the loop.
			for(int i = elements.Count - 1; i >= 0; i--)
			{
				Destroy(elements[i].gameObject);
			}
		}
		elements.Clear();
	}
}
