// Stand-in for PhotonNetwork (Photon PUN Classic), the game's realtime server: plain state that the game's networking
// sets. The client starts connected to the in-process service and in no room until the game joins one.
public static class PhotonNetwork
{
    public static ServerSettings PhotonServerSettings = new ServerSettings();

    public static bool connected = true;

    public static bool isMasterClient;

    public static Room room;

    public static bool inRoom => room != null;
}
