namespace Quirk.CMS
{
    /// <summary>
    /// The catalog metadata of a trait or variant record.
    /// </summary>
    public class RecordMeta
    {
        public int sort_order;
    }
}
