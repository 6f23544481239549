/*
 * Keeps the player's owned marketplace items and shows their balances. The owned-item setters
 * replace whole arrays. Credits and crystals are only written to their text fields and are not
 * stored. Buying crystals hands the fixed product id to Store. Owned emojis and emotes are read
 * back as one combined array.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// What the player owns and holds in the marketplace: DLC, emojis, emotes, wearables, credits and
/// crystals.
/// </summary>
public class MarketplaceController : SingleMonoBehaviour<MarketplaceController>
{
	private const string crystalsProductId = "crystals";

	[SerializeField] private TextMeshProUGUI creditsText = null;
	[SerializeField] private TextMeshProUGUI crystalsText = null;

	public string[] dlc_owned = new string[0];
	public SkusResponse skuRecords;

	private string[] ownedEmojis = new string[0];
	private string[] ownedEmotes = new string[0];
	private string[] ownedWearables = new string[0];

	public void SetOwnedEmojis(string[] emojis)
	{
		ownedEmojis = emojis;
	}

	public void SetOwnedEmotes(string[] emotes)
	{
		ownedEmotes = emotes;
	}

	public string[] GetOwnedEmojisAndEmotes()
	{
		// Emojis come first, then emotes; an id in both lists appears twice.
		return ownedEmojis.Concat(ownedEmotes).ToArray();
	}

	public void SetOwnedWearables(string[] wearables)
	{
		ownedWearables = wearables;
	}

	public void SetCredits(int credits)
	{
		creditsText.SetText(credits.ToString());
	}

	public void SetCrystals(int crystals)
	{
		crystalsText.SetText(crystals.ToString());
	}

	/// <summary>
	/// Opens the store's crystal purchase.
	/// </summary>
	public void OpenCrystalsPurchase()
	{
		Store.InitiatePurchase(crystalsProductId, reason => Debug.Log("Crystals not bought: " + reason));
	}
}
