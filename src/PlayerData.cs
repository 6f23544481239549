/*
 * Player-side gadget state, kept as a lazily created singleton. For each gadget type it holds the
 * chosen rarity and level of every slot, plus the active loadout. SetLoadout and SetLoadouts fill
 * these from loadout data, while ApplyCurrentLoadout rebuilds stats from the stored rarity and
 * level alone. Both paths turn slots into per-slot stat records and apply them through the
 * gadget's stats config, refreshing the local hammer mesh for melee. Save writes the serializable
 * fields as indented JSON under the persistent data path.
 */
using System;
using System.IO;
using TinkeringUI;
using UnityEngine;

[Serializable]
public class PlayerData
{
    public struct FragmentId
    {
        public Loadout.GadgetType GadgetType;
        public byte slot;
        public byte rarity;

        public FragmentId(Loadout.GadgetType _gadgetType, byte _slot, byte _rarity)
        {
            GadgetType = _gadgetType;
            slot = _slot;
            rarity = _rarity;
        }

        public override string ToString()
        {
            // Rarity 0 reads Common, 1 reads Rare and any other value reads Legendary, so melee,
            // slot 2, rarity 1 prints as melee:2,Rare.
            return string.Format("{0}:{1},{2}", GadgetType, slot, rarity == 0 ? "Common" : rarity == 1 ? "Rare" : "Legendary");
        }
    }
    
    public const int levelCount = 12;
    /// <summary>
    /// Stat arrays always have this many entries; slots without stats get empty records.
    /// </summary>
    private const int slotCount = 4;

    private static readonly string path = Application.persistentDataPath + "/loadout.json";
    public static PlayerData instance;

    public static PlayerData GetInstance()
    {
        // The constructor is private, so this is the only way the instance gets created.
        if (instance == null) instance = new PlayerData();
        return instance;
    }

    /// <summary>
    /// Indexed by gadget type value; the named properties below pick fixed entries from it.
    /// </summary>
    public Loadout.Slots[] slots;

    public LoadoutData[] loadouts;
    //loadout[0] is rocketLauncher, loadout[1] is potato gun, loadout[2] is zapgun, and loadout[3] is melee
    
    private PlayerData()
    {
        slots = new[]
        {
            new Loadout.Slots(),
            new Loadout.Slots(),
            new Loadout.Slots(),
            new Loadout.Slots()
        };

        // One loadout per gadget type, each null until SetLoadout fills it.
        loadouts = new LoadoutData[(int)Loadout.GadgetType.count];
    }

    public int coins => LoginManager.player.credits;

    public int xp => LoginManager.player.xp;

    public int level => LoginManager.player.level;

    public Loadout.Slots potatoGunSlots => slots[1];

    public Loadout.Slots rocketLauncherSlots => slots[0];

    public Loadout.Slots zapGunSlots => slots[2];

    public Loadout.Slots meleeSlots => slots[3];
    
    public LoadoutData GetLoadout(Loadout.GadgetType type) {
        return loadouts[(int)type];
    }

    public void SetLoadout(LoadoutData loadoutData)
    {
        // While a custom loadout is applied, incoming loadouts are ignored entirely.
        if (Config.customLoadoutApplied) return;
        
        if (loadoutData == null) {
            Debug.LogWarning($"Trying to set null loadoutdata");
            return;
        }

        // The record's gadget number is one-based, so gadget 1 becomes type value 0 and fills
        // loadouts[0] and slots[0].
        var gadgetType = (Loadout.GadgetType) (loadoutData.Record.gadget -1);
        loadouts[(int)gadgetType] = loadoutData;

        var statsSlots = loadoutData.Slots;
        var _stats = new PartRecord.Stats[slotCount];
        foreach (TinkeringUI.Slot slot in statsSlots)
        {
            var slotID = slot.Data.GetNativeSlotId();
            var rarity = slot.Part.GetNativeRarity();
            int gadget = (int)gadgetType;
            // The rarity is stored even when the part lookup below fails, so ApplyCurrentLoadout
            // still sees it later.
            this.slots[gadget].slot[slotID].rarity = (byte) rarity;
            PartData partData = TinkeringController.instance.GetPartData(gadgetType, slotID, rarity);

            if (partData == null) {
                Debug.LogError($"Missing Part");
                continue;
            }

            PartRecord record = partData.Record;
            // The part's unlock level both indexes its stats table and is stored as the slot
            // level.
            byte level = (byte) TinkeringController.instance.GetUnlockLevel(record.id);
            _stats[slotID] = record.levels[level].stats;
            this.slots[gadget].slot[slotID].level = level;
        }
        for (int i = 0; i < slotCount; i++) {
            // Slots whose part is missing or absent from the loadout fall back to empty stats, so
            // Apply always gets four entries.
            _stats[i] ??= new PartRecord.Stats();
        }

        Loadout.Stats.GetConfig(gadgetType).Apply(gadgetType, _stats);

        if (gadgetType == Loadout.GadgetType.melee && PlayerCharacter.localInstance)
        {
            PlayerCharacter.localInstance.CmdUpdateHammerMesh(null);
        }
    }

    public bool SetLoadouts(int index = 1)
    {
        bool setSuccessfully = true;
        foreach (TinkeringUI.Gadget gadget in TinkeringController.instance.Gadgets)
        {
            if (gadget.Loadouts == null || gadget.Loadouts.Count < 1)
            {
                setSuccessfully = false;
                continue;
            }
            // The default index 1 picks the second loadout, and a gadget with only one loadout
            // falls back to its first; a gadget without loadouts makes the result false but
            // doesn't stop the others.
            var clampedIndex = Mathf.Clamp(index, 0, gadget.Loadouts.Count -1);
            var loadoutData = gadget.Loadouts[clampedIndex];
            SetLoadout(loadoutData);
        }
        return setSuccessfully;
    }
    
    
    public void ApplyCurrentLoadout()
    {
        for (Loadout.GadgetType type = Loadout.GadgetType.rocketLauncher; type < Loadout.GadgetType.count; type++)
        {
            var stats = new PartRecord.Stats[slotCount];

            // Melee reads only its first three slots; the fourth is left to the empty-stat
            // fallback.
            for (int j = 0, count = type == Loadout.GadgetType.melee ? 3 : slotCount; j < count; j++)
            {
                Loadout.Slots slot = this.slots[(int)type];
                byte rarity = slot.slot[j].rarity;
                PartData partData = TinkeringController.instance.GetPartData(type, j, rarity);
                   
                if(partData == null)
                {
                    Debug.LogError($"Missing Part");
                    continue;
                }
                   
                PartRecord record = partData.Record;
                // The stored level indexes the part's level table directly.
                stats[j] = record.levels[slot.slot[j].level].stats;
            }

            for (int i = 0; i < slotCount; i++) {
                stats[i] ??= new PartRecord.Stats();
            }

            Loadout.Stats.GetConfig(type).Apply(type, stats);
            
            if (type == Loadout.GadgetType.melee && PlayerCharacter.localInstance)
            {
                PlayerCharacter.localInstance.CmdUpdateHammerMesh(null);
            }
        }
    }

    public void SetLevelsToUnlockedLevels()
    {
        for (int i = 0; i < (int)Loadout.GadgetType.count; i++)
        {
            for (int j = 0; j < slotCount; j++)
            {
                byte rarity = slots[i].slot[j].rarity;
                int id = TinkeringController.instance.GetPartId((Loadout.GadgetType) i, j, rarity);

                // An id of 0 means no part exists at the stored rarity, so the slot drops to
                // rarity 0 and takes its level from that part.
                if (id == 0)
                {
                    rarity = 0;
                    slots[i].slot[j].rarity = 0;
                    id = TinkeringController.instance.GetPartId((Loadout.GadgetType) i, j, rarity);
                }

                slots[i].slot[j].level = (byte) TinkeringController.instance.GetUnlockLevel(id);
            }
        }
    }

    public void Save()
    {
        // JsonUtility writes the instance fields with pretty-printing; the static instance and
        // path aren't serialized.
        File.WriteAllText(path, JsonUtility.ToJson(this, true));
    }
}
