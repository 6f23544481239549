/*
 * Builds lookup tables for avatar items and body types from arrays set on the singleton, then
 * syncs unlock, grant and sort values from the server after login. The tables are static
 * dictionaries built lazily the first time one is read. Items are keyed both by friendlyId and by
 * the friendlyId of each of their variants, and both keys come from one build. Building reads the
 * singleton instance, so it must exist before the first lookup. IsInitialized turns true once the
 * server trait data has been applied.
 */
using Quirk.CMS;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Quirk.Catalog
{
    public class AvatarItemManager : SingleMonoBehaviour<AvatarItemManager>
    {
        /// <summary>
        /// Set only at the end of GetRecords, after the trait response has been processed.
        /// </summary>
        [HideInInspector]public bool IsInitialized = false;
        public AvatarItemData[] avatarItemData;
        public BodyTypeData[] avatarBodyData;

        /// <summary>
        /// These static caches stay null until a getter below first needs them.
        /// </summary>
        private static Dictionary<int, BodyTypeData> m_bodyTypeDB;
        private static Dictionary<int, AvatarItemData> m_avatarItemDB;
        private static Dictionary<string, AvatarItemData> m_variantIdToItem;

        private static Dictionary<int, BodyTypeData> BodyTypeDB { get { if (m_bodyTypeDB == null) PopulateBodyTypeDB(); return m_bodyTypeDB; } }
        /// <summary>
        /// The item getter and the variant getter both call PopulateItemDB, which fills both
        /// dictionaries, so the first read of either builds both.
        /// </summary>
        private static Dictionary<int, AvatarItemData> AvatarItemDB { get { if (m_avatarItemDB == null) PopulateItemDB(); return m_avatarItemDB; } }
        private static Dictionary<string, AvatarItemData> VariantIdToItem { get { if (m_variantIdToItem == null) PopulateItemDB(); return m_variantIdToItem; } }

        /// <summary>
        /// Each read builds a new list, but the items in it are the same shared objects.
        /// </summary>
        public static List<AvatarItemData> avatarItems { get=> AvatarItemDB.Values.ToList(); }
        public static List<BodyTypeData> bodyTypes { get => BodyTypeDB.Values.ToList(); }

        /// <summary>
        /// A null array gives an empty array; an unknown id adds a null entry, so the result always
        /// has as many entries as ids, e.g. {3, 999} with 999 missing gives [item 3, null].
        /// </summary>
        public static AvatarItemData[] GetItems(int[] ids)
        {
            List<AvatarItemData> avatarItems = new List<AvatarItemData>();
            if (ids == null) return avatarItems.ToArray();

            if (ids.Length > 0)
                for (int i = 0; i < ids.Length; i++)
                {
                    avatarItems.Add(GetItem(ids[i]));
                }
            return avatarItems.ToArray();
        }


        /// <summary>
        /// Returns null for an unknown id without logging, unlike GetItemOrDefault and GetBodyType.
        /// </summary>
        public static AvatarItemData GetItem(int index)
        {
            if (AvatarItemDB.ContainsKey(index))
                return AvatarItemDB[index];
            else
                return null;
        }

        public static AvatarItemData GetItemByVariantId(string id)
        {
            if (!VariantIdToItem.ContainsKey(id))
            {
                return null;
            } else
                return VariantIdToItem[id];
        }

        /// <summary>
        /// Unlike GetItems, a null array returns null rather than an empty list; unknown variant
        /// ids add null entries.
        /// </summary>
        public static List<AvatarItemData> GetItemsByVariantId(string[] ids)
        {
            if (ids == null) return null;

            List<AvatarItemData> itemData = new List<AvatarItemData>();
            foreach (var id in ids)
            {
                itemData.Add(GetItemByVariantId(id));
            }
            return itemData;
        }


        /// <summary>
        /// On a miss it logs and falls back to the id AvatarItemData.GetDefaultID gives for the
        /// part, which returns null if that id is also missing.
        /// </summary>
        public static AvatarItemData GetItemOrDefault(DollParts dollPart, int index)
        {
            if (AvatarItemDB.ContainsKey(index))
                return AvatarItemDB[index];
            else
            {
                Debug.LogWarning("Couldn't find key '" + index + "' in avatar part DB! Loading default item.");
                return GetItem(AvatarItemData.GetDefaultID(dollPart));
            }
        }

        public static BodyTypeData GetBodyType(int index)
        {
            if (BodyTypeDB.ContainsKey(index))
                return BodyTypeDB[index];
            else
            {
                Debug.LogWarning("Couldn't find key '" + index + "' in body type DB!");
                return null;
            }
        }

        /// <summary>
        /// Unknown variant ids count as not admin.
        /// </summary>
        public static bool IsVariantAdmin(string id)
        {
            if (!VariantIdToItem.ContainsKey(id))
            {
                return false;
            }
            else
                return VariantIdToItem[id].IsAdmin;
        }


        public static void PopulateItemDB()
        {
            // Both fields are assigned before the loop, so the lazy getters used inside it find
            // them non-null and do not start another build.
            m_avatarItemDB = new Dictionary<int, AvatarItemData>();
            m_variantIdToItem = new Dictionary<string, AvatarItemData>();

            for (int i = 0; i < instance.avatarItemData.Length; i++)
            {
                AvatarItemData itemData = instance.avatarItemData[i];

                if (itemData == null)
                {
                    continue;
                }

                // Item by id
                if (AvatarItemDB.ContainsKey(itemData.friendlyId))
                {
                    // With a duplicate friendlyId the later asset replaces the earlier one here,
                    // but its variants are not indexed, so those variant ids still point to the
                    // first item.
                    AvatarItemDB[itemData.friendlyId] = itemData;
                }
                else
                {
                    AvatarItemDB.Add(itemData.friendlyId, itemData);

                    // Item by variant
                    for (int v = 0; v < itemData.variants.Length; v++)
                    {
                        TraitVariant variant = itemData.variants[v];
                        // The first item to claim a variant id keeps it; later items with the same
                        // variant id are ignored.
                        if (!VariantIdToItem.ContainsKey(variant.friendlyId))
                        {
                            VariantIdToItem.Add(variant.friendlyId, itemData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Duplicate ids are logged and the later asset replaces the earlier one.
        /// </summary>
        public static void PopulateBodyTypeDB()
        {
            m_bodyTypeDB = new Dictionary<int, BodyTypeData>();

            foreach (var data in instance.avatarBodyData)
            {
                if (BodyTypeDB.ContainsKey(data.id))
                {
                    Debug.LogWarning("Duplicate body type id found in Resources/BodyTypes. id=" + data.id + ", name=" + data.name + ". Overwriting existing type (name=" + BodyTypeDB[data.id] + ")");
                    BodyTypeDB[data.id] = data;
                }
                else
                {
                    BodyTypeDB.Add(data.id, data);
                }
            }
        }
        
        /// <summary>
        /// Applies server trait records onto the cached items; ids with no local item are logged
        /// and skipped.
        /// </summary>
        private void UpdateTraits(TraitRecord[] traitList)
        {
            for (int c = 0; c < traitList.Length; c++)
            {
                TraitRecord responseTrait = traitList[c];

                if (!AvatarItemDB.ContainsKey(responseTrait.id))
                {
                    Debug.LogError("Trait data on server has no local data! <" + responseTrait.id + ">");
                    continue;
                }

                // A zero or negative server value is replaced with 999, e.g. ff_unlock 0 gives
                // unlockLevel 999 and ff_unlock 5 gives 5.
                AvatarItemDB[responseTrait.id].unlockLevel = (responseTrait.ff_unlock > 0 ? responseTrait.ff_unlock : 999);
                AvatarItemDB[responseTrait.id].grantLevel = (responseTrait.ff_grant > 0 ? responseTrait.ff_grant : 999);
                AvatarItemDB[responseTrait.id].sortOrder = responseTrait.meta.sort_order;
            }
        }

        /// <summary>
        /// Variant ids map to their parent item, so these writes change that item and overwrite
        /// what UpdateTraits set for it.
        /// </summary>
        private void UpdateVariants(VariantRecord[] variantList)
        {
            for (int c = 0; c < variantList.Length; c++)
            {
                VariantRecord responseVariant = variantList[c];
                
                if (!VariantIdToItem.ContainsKey(responseVariant.id))
                {
                    Debug.LogError("Variant data on server has no local data! <" + responseVariant.id + ">");
                    continue;
                }

                // Unlike grantLevel, unlockLevel is changed only for a positive value; otherwise
                // the value from the trait update stays.
                if (responseVariant.ff_unlock > 0)
                    VariantIdToItem[responseVariant.id].unlockLevel = responseVariant.ff_unlock;
                
                VariantIdToItem[responseVariant.id].grantLevel = (responseVariant.ff_grant > 0 ? responseVariant.ff_grant : 999);
                VariantIdToItem[responseVariant.id].sortOrder = responseVariant.meta.sort_order;
            }
        }
        
        /// <summary>
        /// Traits run before variants, so variant values win where both touch the same item.
        /// </summary>
        private void HandleTraitsResponse (TraitsResponse response)
        {
            UpdateTraits(response.traits);
            UpdateVariants(response.variants);
        }
        
        private IEnumerator GetRecords()
        {
            // Waits until both login flags are true before asking the server.
            yield return new WaitUntil(() => LoginManager.isLoggedInAndIsSceneLoaded && LoginManager.playerIsLoaded);

            // The coroutine yields on the request, so IsInitialized is set only after it resumes
            // from that call.
            yield return SingleMonoBehaviour<_u.Server>.instance.GetTraits(HandleTraitsResponse);
            IsInitialized = true;
        }

        private void Start()
        {
            StartCoroutine(GetRecords());
        }
    }
}
