using System;

namespace Quirk.Catalog
{
    /// <summary>
    /// A group of building blocks in the build palette, with the description its blocks fall back
    /// to.
    /// </summary>
    [Serializable]
    public class BlockGroup
    {
        public string FriendlyId;
        public string label;
        public string description;
        public int unlockLevel;
        public int grantLevel;
        public int sort;
    }
}
