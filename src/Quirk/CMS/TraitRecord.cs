namespace Quirk.CMS
{
    /// <summary>
    /// An avatar trait as the backend lists it: its id, the levels that unlock and grant it, and
    /// its catalog metadata.
    /// </summary>
    public class TraitRecord
    {
        public int id;
        public int ff_unlock;
        public int ff_grant;
        public RecordMeta meta;
    }
}
