namespace Quirk.Catalog
{
    /// <summary>
    /// What a dye colours, as Quirk.Dye.Tag names it.
    /// </summary>
    public enum DyeTag
    {
        skin,
        hair
    }
}
