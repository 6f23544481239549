using TMPro;
using UnityEngine;

/// <summary>
/// Shows a part's level and the cost of the next; Upgrade buys that level on the backend.
/// </summary>
public class PartUpgradePanel : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI label = null;
	private PartData part;

	public void Open(PartData part)
	{
		this.part = part;
		gameObject.SetActive(true);
		Show();
	}

	public void Upgrade()
	{
		StartCoroutine(new UpgradePlayerPart(part.Record.id, BellaRen.GetDummyWWWFormData()).SubmitRequest(OnUpgraded, null, false));
	}

	/// <summary>
	/// The part takes the backend's level and the player its balance; the loadout panel shows both.
	/// </summary>
	private void OnUpgraded(UpgradePlayerPartResponse response)
	{
		part.Level = response.part.level;
		LoginManager.player = response.player;
		Show();
		LoadoutPanelView loadoutPanel = SingleMonoBehaviour<TinkeringController>.instance.TinkeringView.LoadoutPanel;
		loadoutPanel.UpdateBars();
		loadoutPanel.Refresh();
	}

	private void Show()
	{
		int next = part.Level + 1;
		label.text = part.Record.name + " level " + part.Level + (next < part.Record.levels.Length ? ", next for " + part.Record.levels[next].cost : ", top level");
	}
}
