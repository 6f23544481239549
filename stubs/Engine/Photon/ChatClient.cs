// Stand-in for ExitGames.Client.Photon.Chat.ChatClient (Photon Chat). The chat cloud is an in-process service: the
// connected clients of this process (each one a player) and each channel's messages. Every answer reaches the
// listener as a callback from the client's next Service(), as the real client delivers what the server sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon.Chat
{
    public class ChatClient
    {
        private static readonly List<ChatClient> connectedClients = new List<ChatClient>();
        private static readonly Dictionary<string, List<(string sender, object message)>> history = new Dictionary<string, List<(string sender, object message)>>();

        private readonly IChatClientListener listener;
        private readonly Queue<Action> received = new Queue<Action>();
        private readonly HashSet<string> channels = new HashSet<string>();
        private readonly HashSet<string> friends = new HashSet<string>();

        public string ChatRegion { get; set; }

        public string UserId { get; private set; }

        /// <summary>
        /// This is only stored and nothing here reads it, while the real client uses it to send
        /// from a background thread.
        /// </summary>
        public bool UseBackgroundWorkerForSending { get; set; }

        public ChatClient(IChatClientListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Only authValues.UserId is used. The appId and appVersion, which the real client sends to
        /// the server, are ignored, and the call always returns true.
        /// </summary>
        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            UserId = authValues.UserId;
            if (!connectedClients.Contains(this))
                connectedClients.Add(this);
            received.Enqueue(() =>
            {
                listener.DebugReturn(DebugLevel.INFO, "connected to the " + ChatRegion + " chat as " + UserId);
                listener.OnChatStateChange(ChatState.ConnectedToFrontEnd);
                listener.OnConnected();
            });
            return true;
        }

        public void Disconnect()
        {
            connectedClients.Remove(this);
            channels.Clear();
            received.Enqueue(() =>
            {
                listener.OnChatStateChange(ChatState.Disconnected);
                listener.OnDisconnected();
            });
        }

        public void Service()
        {
            while (received.Count > 0)
                received.Dequeue()();
        }

        // Subscribes and hands over up to messagesFromHistory of each channel's latest messages.
        public bool Subscribe(string[] channelNames, int messagesFromHistory = 0)
        {
            // Subscribing is never refused: it works before Connect and reports every channel as
            // subscribed, while the real client returns false when it cannot chat.
            channels.UnionWith(channelNames);
            received.Enqueue(() =>
            {
                listener.DebugReturn(DebugLevel.INFO, "subscribed to " + string.Join(", ", channelNames));
                listener.OnSubscribed(channelNames, channelNames.Select(c => true).ToArray());
            });
            foreach (string channel in channelNames.Where(history.ContainsKey))
            {
                var earlier = history[channel].TakeLast(messagesFromHistory).ToArray();
                if (earlier.Length > 0)
                    received.Enqueue(() => listener.OnGetMessages(channel, earlier.Select(m => m.sender).ToArray(), earlier.Select(m => m.message).ToArray()));
            }
            return true;
        }

        public bool Unsubscribe(string[] channelNames)
        {
            channels.ExceptWith(channelNames);
            received.Enqueue(() => listener.OnUnsubscribed(channelNames));
            return true;
        }

        // Reaches every client subscribed to the channel, this one included.
        public bool PublishMessage(string channelName, object message)
        {
            if (!history.ContainsKey(channelName))
                history[channelName] = new List<(string, object)>();
            history[channelName].Add((UserId, message));
            foreach (ChatClient client in connectedClients.Where(c => c.channels.Contains(channelName)))
                client.received.Enqueue(() => client.listener.OnGetMessages(channelName, new[] { UserId }, new[] { message }));
            return true;
        }

        // Status updates of these users reach this client.
        public bool AddFriends(string[] userIds)
        {
            friends.UnionWith(userIds);
            return true;
        }

        public bool SetOnlineStatus(int status) => SendStatus(status, false, null);

        public bool SetOnlineStatus(int status, object message) => SendStatus(status, true, message);

        private bool SendStatus(int status, bool gotMessage, object message)
        {
            foreach (ChatClient client in connectedClients.Where(c => c.friends.Contains(UserId)))
                client.received.Enqueue(() => client.listener.OnStatusUpdate(UserId, status, gotMessage, message));
            return true;
        }
    }
}
