// Stand-in for ServerSettings (Photon PUN Classic): the project's Photon settings.
public class ServerSettings
{
    public CloudRegionCode PreferredRegion;
}
