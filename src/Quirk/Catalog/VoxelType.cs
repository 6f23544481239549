namespace Quirk.Catalog
{
    /// <summary>
    /// The kind of a building block.
    /// </summary>
    public enum VoxelType
    {
        Cube,
        Ramp,
        Wheel,
        Spring
    }
}
