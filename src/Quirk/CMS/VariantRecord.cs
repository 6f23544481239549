namespace Quirk.CMS
{
    /// <summary>
    /// A variant of an avatar trait as the backend lists it, with its own levels and metadata.
    /// </summary>
    public class VariantRecord
    {
        public string id;
        public int ff_unlock;
        public int ff_grant;
        public RecordMeta meta;
    }
}
