using System;

namespace Quirk.Catalog
{
    /// <summary>
    /// An avatar item (a trait) with its variants. The levels and sort order come from the
    /// backend's traits and variants after sign-in.
    /// </summary>
    [Serializable]
    public class AvatarItemData
    {
        public int friendlyId;
        public TraitVariant[] variants;
        public bool IsAdmin;
        public int unlockLevel;
        public int grantLevel;
        public int sortOrder;

        /// <summary>
        /// The default item id of a doll part from the avatar defaults. Accessory2 is the jewelry
        /// slot.
        /// </summary>
        public static int GetDefaultID(DollParts dollPart)
        {
            AvatarDataDefaults defaults = AvatarDataDefaults.GetDefaults();
            switch (dollPart)
            {
                case DollParts.Hat: return defaults.Hat;
                case DollParts.Face: return defaults.Face;
                case DollParts.Feet: return defaults.Feet;
                case DollParts.Torso: return defaults.Torso;
                case DollParts.Pants: return defaults.Pants;
                case DollParts.Accessory1: return defaults.Accessory;
                case DollParts.Backpack: return defaults.Backpack;
                case DollParts.Hair: return defaults.Hair;
                case DollParts.FacialHair: return defaults.FacialHair;
                case DollParts.Hands: return defaults.Hands;
                default: return defaults.Jewelry;
            }
        }
    }
}
