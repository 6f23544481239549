using System;

namespace Quirk.Catalog
{
    /// <summary>
    /// A building block: its kind, and the texts, levels, sort, ownership and quantity the
    /// backend gives it. A negative quantity means the block is not available.
    /// </summary>
    [Serializable]
    public class VoxelMetadata
    {
        public string FriendlyId;
        public VoxelType voxelType;
        public string label;
        public string description;
        public int unlockLevel;
        public int grantLevel;
        public int sort;
        public int quantity;
        public bool owned;

        public void SetLabel(string text)
        {
            label = text;
        }

        public void SetDescription(string text)
        {
            description = text;
        }
    }
}
