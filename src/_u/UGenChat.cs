/*
 * Keeps one Photon Chat client for the logged-in player and routes its traffic. Update calls
 * Service on the client and retries the connection until OnConnected fires. While connected, every
 * two seconds it broadcasts the local player's state on the per-commons proxy channel, expires
 * stale proxies and commons heartbeats, and publishes this commons' player count when this client
 * is master. OnGetMessages dispatches incoming traffic: proxy heartbeats spawn or move AvatarProxy
 * objects, admin commands show notices or answer player queries, commons heartbeats update
 * commonsInstances, and room chat goes to SocialServer. Static members act through the single
 * instance set in Awake, so Initialize must run before any connection is tried.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UGenEx;
using ExitGames.Client.Photon.Chat;

namespace _u
{
    /// <summary>
    /// Singleton component: Awake keeps the first instance and destroys any later one, and the
    /// static helpers reach its state through instance.
    /// </summary>
    public class UGenChat : MonoBehaviour, IChatClientListener
    {
        /// <summary>
        /// Bookkeeping for one commons instance heard on the commons channel. OnGetMessages creates
        /// and refreshes entries, and Update drops an entry once its lastHeartbeat is more than
        /// proxyTimeout seconds old.
        /// </summary>
        public class CommonsInstance
        {
            public int instanceId;
            public int playerCount;
            public float lastHeartbeat;
            public string GetName()
            {
                return GetNameById(instanceId);
            }
            /// <summary>
            /// Names cycle through the first five entries of commonsInstanceNames and add a page
            /// number from the sixth id on. Id 3 gives the fourth name. Id 7 gives the third name
            /// followed by 2 (7 % 5 = 2, 7 / 5 + 1 = 2). Id 12 gives the third name followed by 3.
            /// A negative id logs an error and returns a fixed fallback.
            /// </summary>
            public static string GetNameById(int id)
            {
                if(id < 0)
                {
                    Debug.LogError("Invalid Commons Id");
                    return "Commons";
                }
                int pageSize = 5;
                if (id < pageSize)
                    return commonsInstanceNames[id];
                else
                    return commonsInstanceNames[id % pageSize] + (id / pageSize + 1).ToString();
            }
        }

        /// <summary>
        /// Each entry's byte value is the first element of every admin channel message, so
        /// reordering the entries changes what is sent and read.
        /// </summary>
        private enum AdminCommand
        {
            queryPlayers,
            queryResponse,
            messageToAll,
            messageToPlayer
        }
        public static UGenChat instance;
        public ChatClient chatClient;
        const string appId = "YOUR_PHOTON_CHAT_APP_ID";
        public const string roomChatPrefix = "Chat";
        public static List<string> allUserCache;

        /// <summary>
        /// Filled and expired only while connected. onCommonsInstancesChanged fires when a reported
        /// count changes or an entry expires.
        /// </summary>
        public List<CommonsInstance> commonsInstances = new List<CommonsInstance>();

        //delay when doing initial connect to server
        float nextConnectTryTime = float.MaxValue;
        /// <summary>
        /// Cap on simultaneously spawned AvatarProxy objects. Heartbeats from further senders are
        /// ignored until a slot frees up.
        /// </summary>
        const int maxProxies = 8;
        /// <summary>
        /// Keyed by the sender's full chat user id in the form ugid~name.
        /// </summary>
        internal readonly Dictionary<string, AvatarProxy> proxies = new Dictionary<string, AvatarProxy>();
        const int chatHistoryToFetchCommons = 8;
        public Action onCommonsInstancesChanged;
        const string commonsInstanceChannel = "c";
        const string adminChannel = "a";
        internal static string roomChatChannel;
        /// <summary>
        /// On first use, the names are loaded from the live instance's OutpostData and cached in
        /// commonsDataNames.
        /// </summary>
        internal static string[] commonsInstanceNames { 
            get 
            {
                if(commonsDataNames.IsNullOrEmpty())
                    commonsDataNames = instance.OutpostData.GetAllDataNames();
                return commonsDataNames;
            }
        }

        static string[] commonsDataNames = null;
        /// <summary>
        /// Compared with Time.realtimeSinceStartup rather than Time.time, so pending social
        /// messages are polled every 0.375 s whatever the time scale.
        /// </summary>
        float nextCheckPendingMessagesTime;

        /// <summary>
        /// User ids are built as ugid~name. This returns the text between the first and second
        /// tilde, so 42~Sam gives Sam. An id without a tilde logs an error and is returned
        /// unchanged.
        /// </summary>
        internal static string UserIdToName(string userId) {
            var split = userId.Split('~');
            if (split.Length < 2) {
                Debug.LogError("Invalid userId " + userId);
                return userId;
            }
            else
                return split[1];
        }

        internal static string UgidAndNameToUserId(int ugid, string name) {
            return ugid + "~" + name;
        }

        /// <summary>
        /// Returns the leading number of a ugid~name id, so 42~Sam gives 42. An id without a tilde
        /// logs an error and yields 0, and a non-numeric prefix makes int.Parse throw.
        /// </summary>
        internal static int UserIdToUgid(string userId) {
            var split = userId.Split('~');
            if (split.Length < 2)
            {
                Debug.LogError("Invalid userId " + userId);
                return 0;
            }
            else
                return int.Parse(split[0]);
        }

        string UserIdToName() {
            return UserIdToName(userId);
        }

        /// <summary>
        /// The proxy channel is named after the current commons instance number, so a client only
        /// hears heartbeats published to that same number.
        /// </summary>
        static string GetProxyChannel() {
            return NetworkManager.commonsInstance.ToString();
        }

        public CommonsDataCollection CommonsData => SingleMonoBehaviour<DataCollectionManager>.instance.CommonsData;

        public OutpostDataCollection OutpostData => SingleMonoBehaviour<DataCollectionManager>.instance.OutpostData;

        float nextSendTime;
        bool subscribedToProxyChannel;
        bool subscribedToAdminChannel;
        float nextSubscribeT;
        float nextDisconnectTime;
        internal static bool connected;
        [NonSerialized]
        public Vector3 lastCommonsPosition;
        public GameObject maleProxyPrefab;
        public GameObject femaleProxyPrefab;
        internal static string userId;
        const float sendDelay = 2;
        const float proxyTimeout = 6;


        /// <summary>
        /// Destroys every proxy object still alive and then empties the dictionary. Entries whose
        /// object is already destroyed are just cleared.
        /// </summary>
        internal static void RemoveAllProxies()
        {
            foreach(var proxy in instance.proxies)
            {
                var ga = proxy.Value.gameObject;
                if (ga)
                {
                    Destroy(ga);
                }
            }
            instance.proxies.Clear();
        }

        /// <summary>
        /// Linear scan that returns the first proxy with a matching ugid, or null.
        /// </summary>
        public AvatarProxy GetProxy(int _ugid)
        {
            foreach (var proxy in proxies)
                if (proxy.Value.ugid == _ugid) return proxy.Value;
            return null;
        }

        /// <summary>
        /// Only the first component becomes instance. With offline Photon the component is
        /// disabled, so Update never runs.
        /// </summary>
        void Awake()
        {
            if (instance)
            {
                Debug.LogError("More than one chat");
                Destroy(gameObject);
                return;
            }

            instance = this;

            if (Config.photonOffline)
                enabled = false;
        }

        /// <summary>
        /// Picks ASIA only when the preferred Photon region is asia, and US for every other region.
        /// It authenticates with the static userId, so UpdateUserId must have run first.
        /// </summary>
        void DoConnect() {
            chatClient.ChatRegion = PhotonNetwork.PhotonServerSettings.PreferredRegion == CloudRegionCode.asia ? "ASIA" : "US";
            chatClient.Connect(appId, CurrentVersion.version ?? "", new AuthenticationValues(userId));
        }
        public bool IsInitialized() { return chatClient != null; }
        /// <summary>
        /// Rebuilds userId from the logged-in ugid and player name. If already connected it logs an
        /// error and disconnects, so the next connect attempt after OnDisconnected uses the new id.
        /// </summary>
        public void UpdateUserId() {
            if (connected) {
                Debug.LogError("Update Name on Connected");
                if (chatClient != null) chatClient.Disconnect();
            }
            userId = UgidAndNameToUserId(LoginManager.user.ugid, LoginManager.player.name);
        }
        /// <summary>
        /// Does nothing offline. Otherwise it creates the client, which Update then services and
        /// connects.
        /// </summary>
        public void Initialize()
        {
            if (Config.photonOffline) return;

            UpdateUserId();
            chatClient = new ChatClient(this);
            chatClient.UseBackgroundWorkerForSending = true;
        }

        /// <summary>
        /// Only the live instance tears down. enabled is cleared before Disconnect, so callbacks
        /// raised during disconnection return early, and the null chatClient stops Update.
        /// </summary>
        public void Shutdown()
        {
            if (instance == this)
            {
                connected = false;
                instance = null;
                var c = chatClient;
                chatClient = null;
                enabled = false;
                if (c != null)
                    c.Disconnect();
            }
        }

        void OnDestroy()
        {
            Shutdown();
        }

        #region Commands

        /// <summary>
        /// With no room and no avatar, the status is sent alone. Otherwise it goes with a
        /// three-element array whose first slot is empty, which OnStatusUpdate reads back at
        /// indexes 1 and 2.
        /// </summary>
        internal static void StatusUpdate(UI.Systems.Social.OnlineStatus status, string photonRoomInstance = null, string avatarUrl = null) {
            if (connected) {
                if (photonRoomInstance == null && avatarUrl == null)
                    instance.chatClient.SetOnlineStatus((int)status);
                else
                    instance.chatClient.SetOnlineStatus((int)status, new object[] { null, photonRoomInstance, avatarUrl });
            }
        }

        /// <summary>
        /// Published as [command byte, text]. Every client on the admin channel shows the text in
        /// OnGetMessages.
        /// </summary>
        public static void SendAdminMessage(string message) {
            if(connected)
            {
                instance.chatClient.PublishMessage(adminChannel, new object[] { (byte)AdminCommand.messageToAll, message });
            }
        }

        /// <summary>
        /// Adds the target name as a third element. Receivers compare it with their own name,
        /// ignoring case, and skip the message when it differs.
        /// </summary>
        public static void SendAdminMessage(string target, string message) {
            if (connected)
            {
                instance.chatClient.PublishMessage(adminChannel, new object[] { (byte)AdminCommand.messageToPlayer, message, target});
            }
        }

        /// <summary>
        /// Starts a fresh cache and asks every client to answer on the admin channel. Answers
        /// arrive later in OnGetMessages and fill allUserCache.
        /// </summary>
        public static void CacheUsers()
        {
            allUserCache = new List<string>();
            if (connected)
            {
                instance.chatClient.PublishMessage(adminChannel, new object[] { (byte)AdminCommand.queryPlayers });
            }
        }

        /// <summary>
        /// roomChatChannel is stored even while disconnected so OnConnected can subscribe to it
        /// later. When connected, it subscribes at once with the last eight messages of history.
        /// </summary>
        internal static void JoinRoom(string id)
        {
            roomChatChannel = roomChatPrefix + id;
            if (connected)
            {
                StatusUpdate(UI.Systems.Social.OnlineStatusStatic.current, id);
                instance.chatClient.Subscribe(new string[] { roomChatChannel }, chatHistoryToFetchCommons);
                SocialServer.onEnterRoom?.Invoke(roomChatChannel);
                if (NetworkManager.isPreLobby)
                    SocialServer.SendWelcomeMessage();
                SocialServer.ClearPendingMessages();
            }
        }

        /// <summary>
        /// Unsubscribe needs the channel name still set, so the name is cleared only afterwards.
        /// </summary>
        internal static void LeaveRoom()
        {
            if (connected)
            {
                instance.chatClient.Unsubscribe(new string[] { roomChatChannel });
            }
            SocialServer.ClearPendingMessages();
            roomChatChannel = null;
        }

        #endregion

        void Update()
        {
            // Service drives the client, and the callbacks below are raised from inside that call.
            if (chatClient == null) return;
            chatClient.Service();

            if (connected)
            {
                // Everything in this block runs at most once per sendDelay interval of 2 seconds.
                if (Time.time > nextSendTime) {
                    nextSendTime = Time.time + sendDelay;

                    var player = PlayerCharacter.localInstance;

                    if(NetworkManager.isPreLobby && player && !GameStateManager.isRestarting)
                    {
                        var pos = player.transform.position;
                        // Above y 0.25 the position is snapped to the ground. The ray starts 1
                        // unit higher and reaches 8 units down, so a player at y 3 is cast from y
                        // 4 to y -4 and takes the hit point.
                        if (pos.y > 0.25f)
                        {
                            pos.y += 1;
                            RaycastHit hit;
                            if (Physics.Raycast(pos, Vector3.down, out hit, 8f, 25233152, QueryTriggerInteraction.Ignore))
                            {
                                pos = hit.point;
                            }
                        }

                        lastCommonsPosition = pos;
                    }

                    // Outside the commons, the player publishes a heartbeat array on the proxy
                    // channel. Its indexes must match what OnGetMessages reads: slots 0, 5 and 9
                    // are null, and receivers treat 11 to 13 as optional.
                    if (!NetworkManager.isPreLobby && subscribedToProxyChannel)
                    {
                        chatClient.PublishMessage(GetProxyChannel(), new object[] { null, (byte)GameStateManager.gameState, lastCommonsPosition, player ? player.transform.rotation.eulerAngles.y : 0, (byte)SettingsManager.gender, null, 
                            PhotonNetwork.inRoom ? ((byte)PhotonNetwork.room.PlayerCount) : (byte)0, player ? player.team : (byte)0, PhotonNetwork.inRoom ? PhotonNetwork.room.IsOpen : false, null, PhotonNetwork.inRoom ? PhotonProps.GetInstance(PhotonNetwork.room) : null, LoginManager.appearance, (byte)NetworkManager.startMode,
                            PhotonNetwork.inRoom && PhotonProps.GetLevelId(PhotonNetwork.room) > 0 ? PhotonProps.GetDisplayName(PhotonNetwork.room) : null});
                    }
                    // Subscribing waits for a known commons instance, a joined Photon room and no
                    // restart in progress.
                    if (!subscribedToProxyChannel && NetworkManager.commonsInstance != -1 && !GameStateManager.isRestarting && PhotonNetwork.inRoom)
                    {
                        chatClient.Subscribe(new string[] { GetProxyChannel() });
                        Debug.Log($"Subscribed to {GetProxyChannel()}");
                        subscribedToProxyChannel = true;
                    }

                    // Removing from a Dictionary during foreach would break the enumeration. So
                    // each pass removes one expired or destroyed proxy and restarts, until a full
                    // pass finds none.
                    while (true)
                    {
                        var anyExpired = false;
                        foreach (var proxyKV in proxies)
                        {
                            if (proxyKV.Value == null || proxyKV.Value.lastHeartbeat + proxyTimeout < Time.time)
                            {
                                if (proxyKV.Value != null && proxyKV.Value.gameObject)
                                    Destroy(proxyKV.Value.gameObject);
                                anyExpired = true;
                                proxies.Remove(proxyKV.Key);
                                break;
                            }
                        }
                        if (!anyExpired)
                            break;
                    }

                    // Only the master client reports this commons, counting room players plus
                    // visible proxies.
                    if (NetworkManager.isPreLobby && PhotonNetwork.isMasterClient)
                    {
                        chatClient.PublishMessage(commonsInstanceChannel, new object[] { NetworkManager.commonsInstance, PhotonNetwork.room.PlayerCount + proxies.Count });
                    }

                    // Same one-removal-per-pass loop as for proxies, because removing from a List
                    // inside its foreach throws.
                    while (true)
                    {
                        var anyExpired = false;
                        foreach(var c in commonsInstances)
                        {
                            if (c.lastHeartbeat + proxyTimeout < Time.time)
                            {
                                anyExpired = true;
                                commonsInstances.Remove(c);
                                onCommonsInstancesChanged?.Invoke();
                                break;
                            }
                        }
                        if (!anyExpired)
                            break;
                    }

                    // Disconnects once when the deadline passes, then pushes the deadline to
                    // float.MaxValue so it does not repeat.
                    if (Time.time > nextDisconnectTime)
                    {
                        nextDisconnectTime = float.MaxValue;
                        chatClient.Disconnect();
                    }
                }
                
                if(Time.realtimeSinceStartup > nextCheckPendingMessagesTime)
                {
                    nextCheckPendingMessagesTime = Time.realtimeSinceStartup + 0.375f;
                    SocialServer.ProcessPendingMessages();
                }
            }
            else {
                // float.MaxValue means no attempt is scheduled. The first try waits one second
                // after an activated user is logged in with the scene loaded. After that,
                // DoConnect retries every five seconds while Photon itself is connected.
                if(nextConnectTryTime == float.MaxValue)
                {
                    if(LoginManager.isLoggedInAndIsSceneLoaded && LoginManager.user.isActivated)
                        nextConnectTryTime = Time.time + 1;
                }
                if(Time.time > nextConnectTryTime && PhotonNetwork.connected)
                {
                    nextConnectTryTime = Time.time + 5;
                    DoConnect();
                }
            }
        }

        #region Callbacks

        public void DebugReturn(ExitGames.Client.Photon.DebugLevel level, string message) {
            string log = "Photon Chat: " + level + " " + message;
            Debug.Log(log);
        }

        /// <summary>
        /// Resets the subscription flags so they are rebuilt after reconnecting. Setting
        /// nextConnectTryTime to 0 makes Update try again on the next frame in which Photon is
        /// connected.
        /// </summary>
        public void OnDisconnected() {
            UnityEngine.Debug.LogError("Chat Disconnected");
            connected = false;
            subscribedToProxyChannel = false;
            subscribedToAdminChannel = false;
            nextConnectTryTime = 0;
            SocialServer.ClearPendingMessages();
        }

        /// <summary>
        /// Clears the cached position and leaves the proxy channel. GetProxyChannel reads the
        /// current commons instance, so this must be called before that number changes.
        /// </summary>
        public void LeavingCommonsInstance()
        {
            lastCommonsPosition = Vector3.zero;

            if (subscribedToProxyChannel)
            {
                chatClient.Unsubscribe(new string[] { GetProxyChannel() });
                subscribedToProxyChannel = false;
            }
        }

        /// <summary>
        /// Always joins the admin and commons channels and rejoins any room chat stored by JoinRoom
        /// while disconnected. It then publishes status with the current room name and avatar.
        /// </summary>
        public void OnConnected() {
            connected = true;
            nextSubscribeT = 0;

            nextDisconnectTime = float.MaxValue;

            chatClient.Subscribe(new string[] { adminChannel, commonsInstanceChannel });

            if(!SocialServer.isInitialized)
                SocialServer.Initialize();

            if(roomChatChannel != null)
            {
                chatClient.Subscribe(new string[] { roomChatChannel }, chatHistoryToFetchCommons);
                SocialServer.onEnterRoom?.Invoke(roomChatChannel);
                if (NetworkManager.isPreLobby)
                    SocialServer.SendWelcomeMessage();
            }

            StatusUpdate(UI.Systems.Social.OnlineStatusStatic.current, PhotonNetwork.inRoom ? PhotonNetwork.room.Name : null, LoginManager.character.avatar_url);
        }

        public void OnChatStateChange(ChatState state) {
            if (!enabled) //Photon sucks
                return;
        }

        /// <summary>
        /// Dispatches by channel name. The proxy channel is checked first, and any name starting
        /// with roomChatPrefix goes to SocialServer.
        /// </summary>
        public void OnGetMessages(string channelName, string[] senders, object[] messages) {
            if(!enabled) //Photon sucks
                return;

            if (channelName == GetProxyChannel()) {
                if (!NetworkManager.isPreLobby) return; //Should never happen since we unsubscribe on leaving commons
                for (var i = 0; i < senders.Length; i++) {
                    var sender = senders[i];
                    if (sender == chatClient.UserId) {
                        //Ignore self.
                    }
                    else {
                        // Fixed indexes mirror the array published in Update. Elements past index
                        // 10 are read only when present, so shorter heartbeats still parse.
                        var msg = (object[])messages[i];
                        string value = null;
                        var gameState = (GameState)(byte)msg[1];
                        var pos = (Vector3)msg[2];
                        var yaw = (float)msg[3];
                        var gender = (LoginManager.PlayerSex)(byte)msg[4];
                        var numPlayers = (byte)msg[6];
                        var team = (byte)msg[7];
                        var open = (bool)msg[8];
                        var instance = (string)msg[10];
                        NetworkManager.StartMode startMode = NetworkManager.StartMode.invalid;
                        byte[] appearance = null;
                        if (msg.Length > 11)
                            appearance = (byte[])msg[11];
                        if (msg.Length > 12)
                            startMode = (NetworkManager.StartMode)(byte)msg[12];
                        if (msg.Length > 13)
                            value = (string)msg[13];
                        // The sender id is ugid~name. The ugid ties the proxy to GetProxy lookups,
                        // and the name labels it.
                        var nameAndIDSplit = sender.Split('~');
                        var ugid = int.Parse(nameAndIDSplit[0]);
                        var playerName = nameAndIDSplit[1];
                        if (maleProxyPrefab != null && femaleProxyPrefab != null) {
                            // A missing or destroyed entry is replaced. Once maxProxies are alive
                            // the heartbeat is dropped. The prefab is chosen from the sender's
                            // gender only when the proxy is created.
                            if (!proxies.ContainsKey(sender) || proxies[sender] == null) {
                                proxies.Remove(sender);
                                if (proxies.Count >= maxProxies) continue;
                                var proxy = Instantiate(gender == LoginManager.PlayerSex.male ? maleProxyPrefab : femaleProxyPrefab);
                                var proxyComponent = proxy.GetComponent<AvatarProxy>();
                                proxyComponent.name = playerName;
                                proxies[sender] = proxyComponent;

                                proxies[sender].UpdateAvatar(ugid, appearance);
                            }

                            // Every heartbeat refreshes state and lastHeartbeat, which keeps the
                            // proxy alive through Update's proxyTimeout check.
                            var avatar = proxies[sender];
                            var t = avatar.transform;
                            avatar.ugid = ugid;
                            avatar.gameState = gameState;
                            avatar.level = value ?? "";
                            avatar.lastHeartbeat = Time.time;
                            avatar.numPlayers = numPlayers;
                            avatar.roomOpen = open;
                            avatar.instance = instance;
                            avatar.isQuickmatch = NetworkManager.IsInstanceTimeTrialOrAiOrPlayground(instance);
                            avatar.isPlayground = NetworkManager.IsInstancePlayground(instance);
                            avatar.senderName = playerName;
                            avatar.startMode = startMode;
                            if (avatar.team != team) {
                                avatar.team = team;
                            }
                            t.position = pos;
                            t.rotation = Quaternion.Euler(0, yaw, 0);
                            avatar.NamePlate.SetNameplate(avatar);
                        }
                    }
                }
            }
            else if (channelName == adminChannel) {
                for (var i = 0; i < senders.Length; i++) {
                    var sender = senders[i];
                    var msg = (object[])messages[i];
                    // The first element selects the command, and messageToPlayer carries its
                    // target name at index 2.
                    var command = (AdminCommand)(byte)msg[0];
                    if(command == AdminCommand.messageToAll || command == AdminCommand.messageToPlayer)
                    {
                        var adminMessage = (string)msg[1];
                        if(command == AdminCommand.messageToPlayer)
                        {
                            var targetUser = (string)msg[2];
                            var myUser = UserIdToName(); //Don't abreiviate
                            if (string.CompareOrdinal(targetUser.ToLower(), myUser.ToLower()) != 0)
                                continue;
                        }
                        StoryCard.Fire(adminMessage, 5f);
                    }
                    else if (command == AdminCommand.queryPlayers)
                    {
                        // Every client answers a query, and the asking client collects the senders
                        // of the queryResponse messages.
                        chatClient.PublishMessage(adminChannel, new object[] { (byte)AdminCommand.queryResponse });
                    }
                    else if(command == AdminCommand.queryResponse)
                    {
                        Debug.Log("User response: " + sender);
                        // Answers are cached only after CacheUsers has created the list, and
                        // duplicate names are skipped.
                        if(allUserCache != null)
                            allUserCache.AddIfAbsent(UserIdToName(sender));
                        SingleMonoBehaviour<ConsoleView>.instance.console.appendLogLine(sender);
                    }
                }
            }
            else if (channelName == commonsInstanceChannel)
            {
                for (var i = 0; i < senders.Length; i++)
                {
                    var message = (object[])messages[i];
                    // Each message is [instance id, player count], as published by a master client
                    // in Update.
                    var instId = (int)message[0];
                    var count = (int)message[1];
                    CommonsInstance instance = null;
                    foreach(var c in commonsInstances)
                    {
                        if(c.instanceId == instId)
                        {
                            instance = c;
                            break;
                        }
                    }
                    // An unknown id is added with count 0, so the change notification fires only
                    // when the reported count is non-zero.
                    if(instance == null)
                    {
                        instance = new CommonsInstance();
                        instance.instanceId = instId;
                        commonsInstances.Add(instance);
                    }

                    if(instance.playerCount != count)
                    {
                        instance.playerCount = count;
                        onCommonsInstancesChanged?.Invoke();
                    }
                    instance.lastHeartbeat = Time.time;
                }
            }
            else if (channelName.BeginsWith(roomChatPrefix))
            {
                for (var i = 0; i < senders.Length; i++)
                {
                    SocialServer.OnRoomMessage(senders[i], channelName, (object[])messages[i]);
                }
            }
            else
            {
                Debug.LogError("Invalid Chat Channlel " + channelName);
            }
        }

        /// <summary>
        /// Private messages are passed to SocialServer as object arrays.
        /// </summary>
        public void OnPrivateMessage(string sender, object message, string channelName) {
            if (!enabled) //Photon sucks
                return;
            Debug.Log("Private message "  + sender);
            SocialServer.OnMessage(sender, (object[])message);
        }

        /// <summary>
        /// Only the admin channel's subscription result is tracked.
        /// </summary>
        public void OnSubscribed(string[] channels, bool[] results) {
            if (!enabled) //Photon sucks
                return;
            for (var i = 0; i < channels.Length; i++) {
                if (channels[i] == adminChannel && results[i])
                    subscribedToAdminChannel = true;
            }
        }

        public void OnUnsubscribed(string[] channels) {
            if (!enabled) //Photon sucks
                return;
            for (var i = 0; i < channels.Length; i++) {
                if (channels[i] == adminChannel)
                    subscribedToAdminChannel = false;
            }
        }

        /// <summary>
        /// Updates the matching friend profile. The optional message uses the layout from
        /// StatusUpdate, and a null room or avatar entry keeps the previous value.
        /// </summary>
        public void OnStatusUpdate(string userId, int status, bool gotMessage, object message) {
            if (!enabled) //Photon sucks
                return;
            Debug.Log("Status Update:" + userId + " status:" + status);


            var profile = UI.Systems.Social.Profile.ProfileData.Get(userId);
            if(profile != null)
            {
                profile.onlineStatus = (UI.Systems.Social.OnlineStatus)status;
                if(gotMessage)
                {
                    if (message != null)
                    {
                        var msg = (object[])message;
                        var photonRoom = (string)msg[1];
                        var avatarUrl = (string)msg[2];
                        if(photonRoom != null)
                            profile.photonRoomInstance = photonRoom;
                        if(avatarUrl != null)
                        {
                            profile.SetAndCacheAvatarImage(avatarUrl);
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("status update for non friend");
            }
        }

        #endregion
    }
}
