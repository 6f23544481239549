/*
 * Builds lookup tables for block metadata and block groups from arrays set on the singleton, then
 * syncs them with the server after login. Both tables are static dictionaries keyed by FriendlyId
 * and built lazily on first read. Server catalog records set labels, descriptions, unlock and
 * grant levels and sort order. The player's block records then set ownership and quantities.
 * Several methods change quantity in place on the shared metadata objects. UpdateBlocks resets
 * quantity to -1, and GetAvailableGizmoItems leaves out any block with a negative quantity.
 * GetRecords sets the startup order, and IsInitialized turns true only after all of it.
 */
using Quirk.CMS;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UGenEx;
using UnityEngine;

namespace Quirk.Catalog
{
    public class VoxelDataManager : SingleMonoBehaviour<VoxelDataManager>
    {
        [HideInInspector] public bool IsInitialized = false;
        public VoxelMetadata[] voxelMetaData;
        public BlockGroup[] blockGroupData;

        private static Dictionary<string, VoxelMetadata> m_voxelDataDB;

        public static List<VoxelMetadata> VoxelItems { get => VoxelDataDB.Values.ToList(); }
        /// <summary>
        /// If PopulateItemDB returned early because no instance exists, this getter returns null,
        /// and the next read tries the build again.
        /// </summary>
        private static Dictionary<string, VoxelMetadata> VoxelDataDB { get { if (m_voxelDataDB == null) PopulateItemDB(); return m_voxelDataDB; } }

        internal int GetUnlockableBlockCount()
        {
            // Counts every indexed block, whatever its unlock level.
            return VoxelDataDB.Count;
        }


        /// <summary>
        /// Counts blocks whose unlockLevel is strictly between 1 and level, e.g. for level 5 a
        /// block at 3 counts, while blocks at 1, 5 or the 999 fallback do not.
        /// </summary>
        internal int GetUnlockedBlockCount(int level)
        {
            var c = 0;
            foreach (var b in VoxelDataDB)
            {
                if (b.Value.unlockLevel > 1 && b.Value.unlockLevel < level)
                    c++;
            }
            return c;
        }

        private static Dictionary<string, BlockGroup> m_blockGroupDataDB;
        public static List<BlockGroup> BlockGroups { get => BlockGroupDataDB.Values.ToList(); }
        /// <summary>
        /// Unlike the block table, PopulateGroupDB does not check for a missing instance.
        /// </summary>
        private static Dictionary<string, BlockGroup> BlockGroupDataDB { get { if (m_blockGroupDataDB == null) PopulateGroupDB(); return m_blockGroupDataDB; } }

        /// <summary>
        /// The params form allows GetItems("a", "b"); unknown ids are logged by GetItem and add
        /// null entries.
        /// </summary>
        public static VoxelMetadata[] GetItems(params string[] ids)
        {
            List<VoxelMetadata> voxelItems = new List<VoxelMetadata>();

            if (ids == null) return voxelItems.ToArray();

            for (int i = 0; i < ids.Length; i++)
                voxelItems.Add(GetItem(ids[i]));

            return voxelItems.ToArray();
        }

        /// <summary>
        /// Only the dictionary keys are used; the counts in its values are ignored.
        /// </summary>
        public static VoxelMetadata[] GetItems(Dictionary<string, int> ids)
        {
            List<VoxelMetadata> voxelItems = new List<VoxelMetadata>();

            if (ids == null) return voxelItems.ToArray();

            foreach (var b in ids)
                voxelItems.Add(GetItem((b.Key)));

            return voxelItems.ToArray();
        }

        /// <summary>
        /// Null input returns a new empty list rather than null.
        /// </summary>
        public static List<VoxelMetadata> GetItems(List<string> ids)
        {
            List<VoxelMetadata> voxelItems = new List<VoxelMetadata>();

            if (ids == null) return voxelItems;

            for (int i = 0; i < ids.Count; i++)
                voxelItems.Add(GetItem(ids[i]));

            return voxelItems;
        }

        public static VoxelMetadata GetItem(VoxelType type)
        {
            // Scans a fresh copy of every entry on each call and keeps only the first match for
            // the type.
            return VoxelItems.Where(item => item.voxelType == type).FirstElement();
        }

        /// <summary>
        /// Keeps blocks with a quantity of zero or more, so the -1 left by UpdateBlocks hides a
        /// block until a quantity is assigned.
        /// </summary>
        public static List<VoxelMetadata> GetAvailableGizmoItems()
        {
            var items = new List<VoxelMetadata>();
            foreach (var entry in VoxelDataDB)
            {
                if (entry.Value.quantity < 0)
                    continue;
                items.Add(entry.Value);
            }
            return items;
        }
        public static VoxelMetadata GetItem(string index)
        {
            // The table can only be null here when no singleton instance existed to build it from.
            if (VoxelDataDB == null)
            {
                Debug.LogWarning("Vxel metadata  DB is NULL!");
                return null;
            }
            else if (VoxelDataDB.ContainsKey(index))
                return VoxelDataDB[index];
            else
            {
                Debug.LogWarning("Couldn't find key '" + index + "' in voxel metadata  DB!");
                return null;
            }
        }

        public static BlockGroup[] GetGroups(string[] ids)
        {
            List<BlockGroup> groupItems = new List<BlockGroup>();

            if (ids == null) return groupItems.ToArray();

            for (int i = 0; i < ids.Length; i++)
                groupItems.Add(GetGroup(ids[i]));

            return groupItems.ToArray();
        }

        public static BlockGroup GetGroup(string index)
        {
            if (BlockGroupDataDB.ContainsKey(index))
                return BlockGroupDataDB[index];
            else
            {
                Debug.LogWarning("Couldn't find key '" + index + "' in voxel metadata  DB!");
                return null;
            }
        }


        public static void PopulateItemDB()
        {
            // Returns without building when the singleton is missing, which leaves the cache null
            // so a later read retries.
            if (instance == null) return;

            // Assigned before the loop so the lazy getter used inside the loop does not build
            // again.
            m_voxelDataDB = new Dictionary<string, VoxelMetadata>();

            for (int i = 0; i < instance.voxelMetaData.Length; i++)
            {
                VoxelMetadata voxelMetaData = instance.voxelMetaData[i];
                if (voxelMetaData == null)
                    continue;

                // Entries without a FriendlyId cannot be keyed and are skipped; with duplicate ids
                // the last entry wins silently.
                if (voxelMetaData.FriendlyId.IsNullOrEmpty())
                    continue;

                if (VoxelDataDB.ContainsKey(voxelMetaData.FriendlyId))
                {
                    VoxelDataDB[voxelMetaData.FriendlyId] = voxelMetaData;
                }
                else
                {
                    VoxelDataDB.Add(voxelMetaData.FriendlyId, voxelMetaData);
                }
            }
        }

        public static void PopulateGroupDB()
        {
            // Same build pattern as the block table: null entries are skipped and the last
            // duplicate wins.
            m_blockGroupDataDB = new Dictionary<string, BlockGroup>();
            for (int i = 0; i < instance.blockGroupData.Length; i++)
            {
                BlockGroup groupData = instance.blockGroupData[i];
                if (groupData == null)
                    continue;

                if (BlockGroupDataDB.ContainsKey(groupData.FriendlyId))
                {
                    BlockGroupDataDB[groupData.FriendlyId] = groupData;
                }
                else
                {
                    BlockGroupDataDB.Add(groupData.FriendlyId, groupData);
                }
            }
        }

        // Fills in missing data from server
        public void UpdateBlocks(BlocksResponse.BlockRecord[] blockList)
        {
            if (blockList == null) return;

            for (int c = 0; c < blockList.Length; c++)
            {
                BlocksResponse.BlockRecord responseBlock = blockList[c];

                if (!VoxelDataDB.ContainsKey(responseBlock.id))
                {
                    Debug.LogError("Block data on server has no local data! <" + responseBlock.id + ">");
                    continue;
                }

                // The label changes only when English content exists; otherwise the old label
                // stays and an error is logged.
                if (responseBlock.content != null && responseBlock.content.en != null)
                    VoxelDataDB[responseBlock.id].SetLabel(responseBlock.content.en.title);
                else
                    Debug.LogError("missing block: " + VoxelDataDB[responseBlock.id].label + ", id: " + VoxelDataDB[responseBlock.id].FriendlyId);

                // The server description wins if it is non-empty; otherwise the block's group
                // description is used if that group is known and its description is non-empty;
                // otherwise the description stays as it was.
                if (responseBlock.content != null && responseBlock.content.en != null && !responseBlock.content.en.desc.IsNullOrEmpty())
                {
                    VoxelDataDB[responseBlock.id].SetDescription(responseBlock.content.en.desc);
                }
                else if (BlockGroupDataDB.ContainsKey(responseBlock.group))
                {
                    var blockGroup = BlockGroupDataDB[responseBlock.group];
                    if (!blockGroup.description.IsNullOrEmpty())
                        VoxelDataDB[responseBlock.id].SetDescription(blockGroup.description);
                }

                // Every block listed by the server is reset to not owned with quantity -1, so this
                // must run before the ownership and quantity updates or it erases them.
                VoxelDataDB[responseBlock.id].owned = false;

                // A zero or negative server value becomes 999, e.g. ff_unlock 0 gives unlockLevel
                // 999.
                VoxelDataDB[responseBlock.id].unlockLevel = (responseBlock.ff_unlock > 0 ? responseBlock.ff_unlock : 999);
                VoxelDataDB[responseBlock.id].grantLevel = (responseBlock.ff_grant > 0 ? responseBlock.ff_grant : 999);
                VoxelDataDB[responseBlock.id].sort = responseBlock.sort;
                VoxelDataDB[responseBlock.id].quantity = -1;
            }

        }

        /// <summary>
        /// Holds the ids of the blocks listed in the latest UpdateOwnedBlocks call; each call
        /// clears it first.
        /// </summary>
        List<string> cachedOwnedList = new List<string>();
        // sets ownership & item quantity
        public void UpdateOwnedBlocks(BlocksResponse.BlockRecord[] blockList, bool additive = false)
        {
            // A null list changes nothing and leaves the cached id list as it was.
            if (blockList == null) return;

            cachedOwnedList.Clear();
            for (int c = 0; c < blockList.Length; c++)
            {
                BlocksResponse.BlockRecord responseBlock = blockList[c];

                if (!VoxelDataDB.ContainsKey(responseBlock.id))
                {
                    Debug.LogError("Block data on server has no local data! <" + responseBlock.id + ">");
                    continue;
                }

                // Ownership is set even when the record carries no real quantity.
                VoxelDataDB[responseBlock.id].owned = true;

                // only sync available when we have a real quantity and not any free blocks as a placeholder
                if (responseBlock.Available >= 0)
                {
                    // if we are additively setting the available, we need to make sure we are not
                    // adding to some stale available quantity. For now, let's just zero it out,
                    // b/c theoretically we should have already update it from yesterday's responses.
                    if (additive && !InventoryManager.StartingGizmoBlocksDictionary.ContainsKey(responseBlock.id))
                        VoxelDataDB[responseBlock.id].quantity = 0;

                    // Example: with additive on, a block not among the starting blocks with a
                    // stale quantity of 4 and Available 2 is zeroed and becomes 2, while a
                    // starting block already at 10 with Available 3 becomes 13; with additive off
                    // it becomes 3.
                    VoxelDataDB[responseBlock.id].quantity = additive
                        ? VoxelDataDB[responseBlock.id].quantity + responseBlock.Available
                        : responseBlock.Available;
                }

                // The id is recorded whether or not the quantity was synced.
                cachedOwnedList.Add(responseBlock.id);

            }
        }

        /// <summary>
        /// Sets absolute quantities, replacing any earlier value; forceOwnership also marks each
        /// listed block as owned.
        /// </summary>
        public void UpdateBlockQuantities(Dictionary<string, int> dictionary, bool forceOwnership = false)
        {
            if (dictionary == null) return;

            dictionary.ForEach(item =>
            {
                if (!VoxelDataDB.ContainsKey(item.Key))
                {
                    Debug.LogError("Block data on server has no local data! <" + item.Key + ">");
                    // This return leaves only the lambda for the current entry, so the other
                    // entries are still applied.
                    return;
                }

                VoxelDataDB[item.Key].quantity = item.Value;

                if (forceOwnership)
                {
                    VoxelDataDB[item.Key].owned = true;
                }
            });
        }

        /// <summary>
        /// Adds to the current value; a -1 left by UpdateBlocks counts as 0, so adding 3 to it gives 3.
        /// </summary>
        public void AddBlockQuantities(Dictionary<string, int> dictionary)
        {
            if (dictionary == null) return;

            dictionary.ForEach(item =>
            {
                if (!VoxelDataDB.ContainsKey(item.Key))
                    Debug.LogError("Block data on server has no local data! <" + item.Key + ">");
                else
                    VoxelDataDB[item.Key].quantity = Mathf.Max(VoxelDataDB[item.Key].quantity, 0) + item.Value;
            });
        }

        /// <summary>
        /// No clamping is applied, e.g. subtracting 5 from 3 gives -2, which GetAvailableGizmoItems
        /// then treats as unavailable.
        /// </summary>
        public void SubtractBlockQuantities(Dictionary<string, int> dictionary)
        {
            if (dictionary == null) return;

            foreach (var pair in dictionary)
            {
                if (!VoxelDataDB.ContainsKey(pair.Key))
                    Debug.LogError("Block data on server has no local data! <" + pair.Key + ">");
                else
                    VoxelDataDB[pair.Key].quantity -= pair.Value;
            }
        }


        /// <summary>
        /// Updates the block group records.
        /// </summary>
        public void UpdateBlockGroups(BlocksResponse.BlockRecord[] blockGroupList)
        {
            // A null list leaves the groups unchanged; unknown group ids are logged and skipped.
            if (blockGroupList == null) return;

            for (int i = 0; i < blockGroupList.Length; i++)
            {
                BlocksResponse.BlockRecord responseBlock = blockGroupList[i];

                if (!BlockGroupDataDB.ContainsKey(responseBlock.id))
                {
                    Debug.LogError("Block Group data on server has no local data! <" + responseBlock.id + ">");
                    continue;
                }

                // Whenever English content exists, the description is replaced with the server
                // text, even when that text is empty.
                if (responseBlock.content != null && responseBlock.content.en != null)
                    BlockGroupDataDB[responseBlock.id].description = responseBlock.content.en.desc;
                else
                    Debug.LogError("missing block group: " + BlockGroupDataDB[responseBlock.id].label + ", id: " + BlockGroupDataDB[responseBlock.id].FriendlyId);
                // The same 999 fallback for a zero or negative server value applies to groups.
                BlockGroupDataDB[responseBlock.id].unlockLevel = (responseBlock.ff_unlock > 0 ? responseBlock.ff_unlock : 999);
                BlockGroupDataDB[responseBlock.id].grantLevel = (responseBlock.ff_grant > 0 ? responseBlock.ff_grant : 999);
                BlockGroupDataDB[responseBlock.id].sort = responseBlock.sort;
            }

        }

        public void OnGetPlayersBlocksSucceeded(BlocksResponse response)
        {
            if (response != null)
            {
                // Without a saved gizmo, the starting blocks are set first and the server amounts
                // are then added on top; with a saved gizmo, the server amounts replace the
                // quantities.
                if (!LoginManager.hasSavedGizmo)
                    UpdateBlockQuantities(InventoryManager.StartingGizmoBlocksDictionary, true);

                UpdateOwnedBlocks(response.blocks, !LoginManager.hasSavedGizmo);
                InventoryManager.UpdateGizmoBlocksCache(response.blocks);

                // The null-conditional calls skip the palette refresh when no palette controller
                // exists.
                SingleMonoBehaviour<BuildPaletteController>.instance?.RefreshGroups();
                SingleMonoBehaviour<BuildPaletteController>.instance?.UpdateTabState();

                SingleMonoBehaviour<BuildPaletteController>.instance?.UpdateInfo();
            }
        }

        /// <summary>
        /// Gets this players blocks.
        /// </summary>
        public void RefreshPlayerBlocks()
        {
            // The result goes through the same handler as at startup, but this call is not
            // awaited.
            SingleMonoBehaviour<_u.Server>.instance.GetPlayerBlocks(OnGetPlayersBlocksSucceeded);
        }

        private IEnumerator GetRecords()
        {
            yield return new WaitUntil(() => LoginManager.isLoggedInAndIsSceneLoaded && LoginManager.playerIsLoaded);

            yield return _u.Server.Send<BlocksResponse>("blocks", response =>
            {
                // Groups are updated before blocks so that the server's group descriptions are in
                // place when UpdateBlocks uses them as a fallback.
                UpdateBlockGroups(response.groups);
                UpdateBlocks(response.blocks);
            });

            // always start with free blocks
            if (!LoginManager.hasSavedGizmo)
            {
                // OnGetPlayersBlocksSucceeded applies the same starting quantities again, and
                // because UpdateBlockQuantities sets absolute values, the second call gives the
                // same result.
                UpdateBlockQuantities(InventoryManager.StartingGizmoBlocksDictionary, true);
            }

            // if you have any saved blocks, override those free blocks with your saved blocks
            yield return SingleMonoBehaviour<_u.Server>.instance.GetPlayerBlocks(OnGetPlayersBlocksSucceeded);

            // subtract from the palette for the blocks that you are using
            yield return SingleMonoBehaviour<SaveLoadManager>.instance.LoadGizmoBlocksOnStartupRoutine();

            // Set only after the catalog, starting blocks, player blocks and saved gizmo loading
            // have all finished.
            IsInitialized = true;
        }


        private void Start()
        {
            StartCoroutine(GetRecords());
        }
    }
}
