using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A DLC offer in the marketplace; it shows its owned badge once the player owns the DLC.
/// </summary>
public class MarketplaceDLCPurchasable : MonoBehaviour
{
	private static readonly List<MarketplaceDLCPurchasable> shown = new List<MarketplaceDLCPurchasable>();

	[SerializeField] private string dlc = null;
	[SerializeField] private GameObject ownedBadge = null;

	private void OnEnable()
	{
		shown.Add(this);
		Refresh();
	}

	private void OnDisable()
	{
		shown.Remove(this);
	}

	private void Refresh()
	{
		ownedBadge.SetActive(SingleMonoBehaviour<MarketplaceController>.instance.dlc_owned.Contains(dlc));
	}

	public static void RefreshAll()
	{
		shown.ForEach(offer => offer.Refresh());
	}
}
