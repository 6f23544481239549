/*
 * Holds one asset's default avatar choices: an item id for each of eleven slots, plus references
 * to a default body type and default hair and skin dye assets. Callers get the item ids as one
 * array in a fixed order, or the single ids read from the referenced assets. The static
 * GetDefaults loads the asset from Resources on each call.
 */
using Quirk.Catalog;
using UnityEngine;

namespace Quirk.Catalog
{
    [CreateAssetMenu]
    public class AvatarDataDefaults : ScriptableObject
    {
        public int Accessory;
        public int Jewelry;
        public int Backpack;
        public int Face;
        public int Feet;
        public int FacialHair;
        public int Hair;
        public int Hands;
        public int Hat;
        public int Pants;
        public int Torso;
        public BodyTypeData Body;
        public DyeItemData HairDye;
        public DyeItemData SkinColor;

        public int[] GetAvatarItemDefaultIds()
        {
            // The array always has eleven entries in this slot order, from Accessory first to
            // Torso last, so reordering it changes what each index means.
            return new int[] {
            Accessory,
            Jewelry,
            Backpack,
            Face,
            Feet,
            FacialHair,
            Hair,
            Hands,
            Hat,
            Pants,
            Torso
        };
        }

        public int GetBodyTypeDefaultId()
        {
            // Body must be assigned on the asset, or reading its id throws.
            return Body.id;
        }

        public int GetHairDyeDefaultId()
        {
            // Returns the dye's friendlyId, not its private serialized id.
            return HairDye.friendlyId;
        }

        public int GetSkinColorDefaultId()
        {
            return SkinColor.friendlyId;
        }

        public static AvatarDataDefaults GetDefaults()
        {
            // Loads every asset of this type under the path, but the loop returns the first one
            // found, so extra assets are ignored; with none it warns and returns null.
            Object[] resources = Resources.LoadAll("Data/AvatarDataDefaults", typeof(AvatarDataDefaults));
            foreach (var resource in resources)
            {
                var avatarDataDefaults = resource as AvatarDataDefaults;
                return avatarDataDefaults;

            }

            Debug.LogWarning("Default avatar items not found.");
            return null;
        }
    }
}
