using System.Collections.Generic;
using TinkeringUI;
using TMPro;
using UnityEngine;

/// <summary>
/// The parts that fit the slot chosen in the loadout panel, one element each, and the upgrade
/// button of the part the slot holds.
/// </summary>
public class LoadoutPartSelectorArea : MonoBehaviour
{
	public LoadoutPartSelectorElement ElementPrefab;
	public Transform ElementParent;
	[SerializeField] private TextMeshProUGUI upgradeButtonText = null;

	private readonly List<LoadoutPartSelectorElement> elements = new List<LoadoutPartSelectorElement>();
	private Slot slot;

	public LoadoutPartSelectorElement GetPartSelectorElementByIndex(int index)
	{
		return elements[index];
	}

	public void Initialize(Slot slot)
	{
		this.slot = slot;
		gameObject.SetActive(true);
		foreach (LoadoutPartSelectorElement element in elements)
			Destroy(element.gameObject);
		elements.Clear();
		foreach (PartData part in slot.Data.PartData)
		{
			LoadoutPartSelectorElement element = Instantiate(ElementPrefab, ElementParent, false);
			element.gameObject.name = "Part" + part.Record.id;
			element.part = part;
			elements.Add(element);
		}
		Refresh();
	}

	public void Refresh()
	{
		foreach (LoadoutPartSelectorElement element in elements)
			element.Refresh(slot.Part);
		UpdateUpgradeButtonText();
	}

	public void TurnOff()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The cost of the held part's next level, or "Top level"; nothing before a slot is chosen.
	/// </summary>
	public void UpdateUpgradeButtonText()
	{
		if (slot == null)
			return;
		PartRecord.Level[] levels = slot.Part.Record.levels;
		int next = slot.Part.Level + 1;
		upgradeButtonText.text = next < levels.Length ? "Upgrade " + levels[next].cost : "Top level";
	}
}
