/*
 * Indexes every DyeItemData asset found under a Resources path into a static dictionary keyed by
 * friendlyId. The dictionary is built on the first read of dyeItemDB. Single lookups fall back to
 * the entry with id 1 rather than returning null, and batch lookups return one result per
 * requested id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Quirk.Catalog
{
    public static class DyeItemManager
    {

        private static Dictionary<int, DyeItemData> m_dyeItemDB;
        /// <summary>
        /// The getter builds the table on first read; the setter lets PopulateItemDB replace it.
        /// </summary>
        private static Dictionary<int, DyeItemData> dyeItemDB { get { if (m_dyeItemDB == null) PopulateItemDB(); return m_dyeItemDB; } set { m_dyeItemDB = value; } }
        public static List<DyeItemData> dyeItems { get => dyeItemDB.Values.ToList(); }

        public static DyeItemData GetItem(int id)
        {
            if (dyeItemDB.ContainsKey(id)) return dyeItemDB[id];
            // Any unknown id falls back to the dye with key 1, e.g. GetItem(42) with no 42 returns
            // item 1; if key 1 is also missing, the indexer throws.
            return dyeItemDB[1];
        }

        /// <summary>
        /// Null or empty input gives an empty array; otherwise there is one result per id, with
        /// fallbacks included.
        /// </summary>
        public static DyeItemData[] GetItems(int[] ids)
        {
            List<DyeItemData> dyeItems = new List<DyeItemData>();
            if (ids != null && ids.Length > 0)
            {
                for (int index = 0; index < ids.Length; index++)
                {
                    dyeItems.Add(GetItem(ids[index]));
                }
            }
            return dyeItems.ToArray();
        }

        public static DyeItemData[] GetItems()
        {
            return dyeItemDB.Values.ToArray();
        }


        public static void PopulateItemDB()
        {
            // The table is assigned before the loop, so the getter calls inside the loop find it
            // set and do not rebuild it.
            dyeItemDB = new Dictionary<int, DyeItemData>();
            UnityEngine.Object[] resources = Resources.LoadAll("Data/DyeItems", typeof(DyeItemData));
            for (int i = 0; i < resources.Length; i++)
            {
                DyeItemData dyeItem = resources[i] as DyeItemData;
                // A duplicate friendlyId is logged, and the later asset replaces the earlier one.
                if (dyeItemDB.ContainsKey(dyeItem.friendlyId))
                {
                    Debug.LogWarning("Duplicate dye item id found in Resources/DyeItems. id=" + dyeItem.friendlyId + ", name=" + dyeItem.name + ". Overwriting existing part (name=" + dyeItemDB[dyeItem.friendlyId] + ")");
                    dyeItemDB[dyeItem.friendlyId] = dyeItem;
                }
                else
                {
                    dyeItemDB.Add(dyeItem.friendlyId, dyeItem);
                }
            }
        }
    }
}
