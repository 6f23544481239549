/*
 * A dye asset holding a color, tags and sort values, with static helpers that read the default
 * hair and skin dye ids from the AvatarDataDefaults asset.
 */
using Quirk;
using UnityEngine;

namespace Quirk.Catalog
{
    [CreateAssetMenu]
    public class DyeItemData : ScriptableObject
    {
        [SerializeField]
        private int id;
        /// <summary>
        /// FormerlySerializedAs makes data saved under "id" load into friendlyId, while the private
        /// id field is serialized on its own and exposed read-only through Id.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAs("id")]
        public int friendlyId;
        public Color color;

        public DyeTag[] tags;
        public float[] sortOrder;

        public int Id { get => id; }

        /// <summary>
        /// GetDefaults returns null when no defaults asset exists, and this call then throws.
        /// </summary>
        public static int GetDefaultHairId()
        {
            return AvatarDataDefaults.GetDefaults().GetHairDyeDefaultId();
        }

        public static int GetDefaultSkinId()
        {
            return AvatarDataDefaults.GetDefaults().GetSkinColorDefaultId();
        }
    }
}
