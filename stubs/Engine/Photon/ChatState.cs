// Stand-in for ExitGames.Client.Photon.Chat.ChatState (Photon Chat): the connection state of a chat client.
namespace ExitGames.Client.Photon.Chat
{
    public enum ChatState
    {
        ConnectedToFrontEnd,
        Disconnected
    }
}
