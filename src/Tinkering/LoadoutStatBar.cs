using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat bar of the loadout panel: the stat's icon and name and its meter.
/// </summary>
public class LoadoutStatBar : MonoBehaviour
{
	public GadgetData.StatType StatType;
	public MeterFill MeterFill;
	[SerializeField] private Image icon = null;
	[SerializeField] private TextMeshProUGUI label = null;

	public void Initialize(Sprite sprite, GadgetData.StatType statType)
	{
		(icon.sprite, StatType, label.text) = (sprite, statType, statType.ToString());
	}
}
