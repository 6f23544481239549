using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _u;
using TinkeringUI;
using UnityEngine;

/// <summary>
/// The tinkering screen's data: the gadget and part definitions from Resources at Awake, and after
/// sign-in the player's gadgets, part levels and loadouts from the backend.
/// </summary>
public class TinkeringController : SingleMonoBehaviour<TinkeringController>
{
	public TinkeringView TinkeringView;
	/// <summary>
	/// The gadgets the player owns, in gadget type order.
	/// </summary>
	public Gadget[] Gadgets = new Gadget[0];
	[SerializeField] private Sprite[] statIcons = null;

	private Gadget[] all;
	private readonly Dictionary<int, PartData> parts = new Dictionary<int, PartData>();

	protected override void Awake()
	{
		base.Awake();
		all = Resources.LoadAll("Data/Gadgets", typeof(GadgetData)).Cast<GadgetData>().OrderBy(d => d.gadgetType).Select(NewGadget).ToArray();
	}

	private Gadget NewGadget(GadgetData data)
	{
		var gadget = new Gadget { Data = data, Slots = data.slots.Select(s => new SlotData(s)).ToList(), StatMaximums = data.statMaximums.ToDictionary(m => m.stat, m => m.max) };
		foreach (PartRecord record in data.parts)
			gadget.Slots.First(s => s.Record.id == record.slot).PartData.Add(parts[record.id] = new PartData { Record = record });
		return gadget;
	}

	private IEnumerator Start()
	{
		yield return new WaitUntil(() => LoginManager.playerIsLoaded);
		Server.instance.GetPlayersGadgets(Build);
	}

	/// <summary>
	/// Each gadget gets its default loadout (the first part of each slot) and then the player's
	/// loadouts of it, whose gadget is one-based; the player's first one of each owned gadget is
	/// applied.
	/// </summary>
	private void Build(GadgetsResponse response)
	{
		foreach (PlayerPartRecord owned in response.parts)
			if (parts.TryGetValue(owned.id, out PartData part))
				(part.Owned, part.Level) = (true, owned.level);
		foreach (Gadget gadget in all)
		{
			int id = (int)gadget.Data.gadgetType + 1;
			gadget.Loadouts = new List<LoadoutData> { NewLoadout(gadget, new LoadoutRecord(id, gadget.Slots.Select(s => s.PartData[0].Record.id).ToArray()), false) };
			gadget.Loadouts.AddRange(InventoryManager.currentGadgetLoadouts.Where(r => r.gadget == id).Select(r => NewLoadout(gadget, r, true)));
		}
		Gadgets = all.Where(g => response.gadgets.Contains(g.Data.gadgetType.ToString())).ToArray();
		PlayerData.GetInstance().SetLoadouts();
		TinkeringView.MainPanel.GetComponentInChildren<GadgetSelectorView>(true).Initialize();
	}

	/// <summary>
	/// A slot whose part the record does not name holds the slot's first part.
	/// </summary>
	private static LoadoutData NewLoadout(Gadget gadget, LoadoutRecord record, bool shown)
	{
		List<Slot> slots = gadget.Slots.Select(s => new Slot { Data = s, Part = s.PartData.FirstOrDefault(p => record.parts.Contains(p.Record.id)) ?? s.PartData[0] }).ToList();
		return new LoadoutData { Gadget = gadget, Slots = slots, Record = record, ShowInTinkeringScreen = shown };
	}

	/// <summary>
	/// The part of that gadget, slot position (0-3) and rarity; null when there is none.
	/// </summary>
	public PartData GetPartData(Loadout.GadgetType type, int slot, int rarity)
	{
		SlotData data = all.First(g => g.Data.gadgetType == type).Slots.FirstOrDefault(s => s.GetNativeSlotId() == slot);
		return data?.PartData.FirstOrDefault(p => p.GetNativeRarity() == rarity);
	}

	/// <summary>
	/// 0 when there is no such part.
	/// </summary>
	public int GetPartId(Loadout.GadgetType type, int slot, int rarity)
	{
		return GetPartData(type, slot, rarity)?.Record.id ?? 0;
	}

	/// <summary>
	/// The level the player has reached in the part; 0 for a part not owned.
	/// </summary>
	public int GetUnlockLevel(int partId)
	{
		return parts.TryGetValue(partId, out PartData part) ? part.Level : 0;
	}

	public Sprite GetStatIcon(GadgetData.StatType stat)
	{
		return statIcons[(int)stat];
	}

	/// <summary>
	/// The saved loadout replaces the record of the loadout with its id.
	/// </summary>
	public void LoadoutResponseSuccess(LoadoutResponse response)
	{
		foreach (LoadoutData loadout in all.SelectMany(g => g.Loadouts).Where(l => l.Record.id == response.loadout.id))
			loadout.Record = response.loadout;
	}
}
