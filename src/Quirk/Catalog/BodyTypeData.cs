using UnityEngine;

namespace Quirk.Catalog
{
    /// <summary>
    /// An avatar body type.
    /// </summary>
    [CreateAssetMenu]
    public class BodyTypeData : ScriptableObject
    {
        public int id;
    }
}
