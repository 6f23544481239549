// Stand-in for ExitGames.Client.Photon.DebugLevel (Photon): how important a message handed to DebugReturn is.
namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte
    {
        INFO
    }
}
