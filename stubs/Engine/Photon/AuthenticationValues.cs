// Stand-in for ExitGames.Client.Photon.Chat.AuthenticationValues (Photon Chat): who a chat client connects as.
namespace ExitGames.Client.Photon.Chat
{
    public class AuthenticationValues
    {
        public string UserId { get; set; }

        public AuthenticationValues(string userId)
        {
            UserId = userId;
        }
    }
}
