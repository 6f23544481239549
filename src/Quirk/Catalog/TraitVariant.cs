using System;

namespace Quirk.Catalog
{
    /// <summary>
    /// A variant of an avatar item, keyed by the backend's variant id.
    /// </summary>
    [Serializable]
    public class TraitVariant
    {
        public string friendlyId;
    }
}
