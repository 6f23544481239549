// Stand-in for CloudRegionCode (Photon PUN Classic): the Photon cloud regions.
public enum CloudRegionCode
{
    us,
    asia
}
