/*
 * Exercises UGenChat once LoginManager has signed in and the chat has connected to the in-process
 * service. Other players are separate ChatClient instances that connect, subscribe and publish.
 * Each test waits frames for their messages to reach UGenChat before it checks scene objects or
 * UGenChat state. Some tests call OnGetMessages directly to inject messages from many senders
 * without connecting a client. Dispose disconnects every client made through Other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using _u;
using ExitGames.Client.Photon.Chat;
using TMPro;
using UI.Systems.Social;
using UI.Systems.Social.Profile;
using UnityEngine;
using Xunit;

/// <summary>
/// The chat of a signed-in player on the in-process chat service; other players are ChatClients of their own.
/// </summary>
public class ChatTests : SceneTest, IClassFixture<BackendFixture>
{
	/// <summary>
	/// Listener ignores every callback and returns null, so the extra clients can connect and
	/// publish without handling anything.
	/// </summary>
	public class Listener : DispatchProxy
	{
		protected override object Invoke(MethodInfo method, object[] args) => null;
	}

	private readonly UGenChat chat;
	private readonly List<ChatClient> others = new List<ChatClient>();

	public ChatTests(BackendFixture fixture)
	{
		fixture.PointServerAtBackend();
		(NetworkManager.isPreLobby, NetworkManager.commonsInstance, PhotonNetwork.room, SocialServer.isInitialized) = (true, -1, null, false);
		StandIn.Spawn<Server>("Server");
		StandIn.Spawn<MarketplaceController>("Marketplace");
		StandIn.Spawn<StoryCard>("StoryCard");
		StandIn.Spawn<ConsoleView>("Console");
		chat = StandIn.Spawn<UGenChat>("Chat");
		StandIn.Spawn<LoginManager>("Login");
		Assert.True(StandIn.Until(() => UGenChat.connected, 200));
	}

	public override void Dispose()
	{
		others.ForEach(o => o.Disconnect());
		base.Dispose();
	}

	private ChatClient Other(string userId, params string[] channels)
	{
		// DispatchProxy.Create builds an IChatClientListener whose calls all go to
		// Listener.Invoke.
		var other = new ChatClient(DispatchProxy.Create<IChatClientListener, Listener>());
		// The user id has the form ugid~name used throughout these tests.
		other.Connect("", "", new AuthenticationValues(userId));
		other.Subscribe(channels);
		others.Add(other);
		return other;
	}

	private static string Shown(Component component) => component.GetComponentInChildren<TextMeshProUGUI>().text;

	[Fact]
	public void ConnectedOnceSignedInAnAdminMessageToAllOrToThisPlayerFiresTheStoryCard()
	{
		ChatClient admin = Other("1~Ava", "a");
		admin.PublishMessage("a", new object[] { (byte)2, "Server restarts soon" });
		StandIn.Frame();
		// A message whose first element is byte 2 shows its text on the story card.
		Assert.Equal("Server restarts soon", Shown(StoryCard.instance));

		admin.PublishMessage("a", new object[] { (byte)3, "Just for Bo", "Bo" });
		StandIn.Frame();
		// With byte 3, a message naming another player leaves the card unchanged.
		Assert.Equal("Server restarts soon", Shown(StoryCard.instance));

		admin.PublishMessage("a", new object[] { (byte)3, "Just for you", LoginManager.player.name.ToUpper() });
		StandIn.Frame();
		// The name is matched without regard to case, so the player's name in upper case still
		// reaches them.
		Assert.Equal("Just for you", Shown(StoryCard.instance));
	}

	[Fact]
	public void QueryingPlayersFillsTheUserCacheAndTheConsoleWithTheirAnswers()
	{
		UGenChat.CacheUsers();
		// After CacheUsers, a message starting with byte 1 fills the user cache with both names,
		// and the console prints each user id on its own line.
		Other("1~Ava", "a").PublishMessage("a", new object[] { (byte)1 });
		StandIn.Frames(2);
		Assert.Equal(new[] { "Ava", LoginManager.player.name }, UGenChat.allUserCache);
		Assert.Equal("1~Ava\n" + UGenChat.userId + "\n", Shown(ConsoleView.instance));
	}

	[Fact]
	public void CommonsInstanceHeartbeatsAreKeptAndExpireAfterSixSeconds()
	{
		Other("1~Ava", "c").PublishMessage("c", new object[] { 3, 4 });
		// After 300 frames the heartbeat on channel "c" is recorded as instance 3 with 4 players.
		// After 240 more frames it has expired.
		StandIn.Frames(300);
		UGenChat.CommonsInstance instance = Assert.Single(chat.commonsInstances);
		Assert.Equal((3, 4), (instance.instanceId, instance.playerCount));
		StandIn.Frames(240);
		Assert.Empty(chat.commonsInstances);
	}

	private static object[] ProxyMessage(float x) =>
		new object[] { null, (byte)0, new Vector3(x, 0, 0), 90f, (byte)1, null, (byte)2, (byte)1, true, null, "playground7", null, (byte)0, "Lava Lake" };

	[Fact]
	public void OtherPlayersInTheCommonsBecomeAtMostEightProxiesThatFollowTheirMessagesAndExpire()
	{
		// The proxy prefab gets an AvatarProxy component, and the female prefab reuses the same
		// one.
		StandIn.Spawn(typeof(AvatarProxy), "Proxy", onto: chat.maleProxyPrefab);
		chat.femaleProxyPrefab = chat.maleProxyPrefab;
		(NetworkManager.commonsInstance, PhotonNetwork.room) = (5, new Room("commons"));
		StandIn.Frames(130);
		ChatClient ava = Other("1~Ava", "5");
		ava.PublishMessage("5", ProxyMessage(1));
		StandIn.Frame();
		AvatarProxy proxy = Assert.Single(chat.proxies).Value;
		Assert.Equal((1, "Ava", "Lava Lake", true, 1f), (proxy.ugid, Shown(proxy), proxy.level, proxy.isPlayground, proxy.transform.position.x));

		ava.PublishMessage("5", ProxyMessage(4));
		// A message from the signed-in player's own id makes no proxy of its own. The single
		// remaining proxy has moved to x = 4.
		chat.OnGetMessages("5", new[] { chat.chatClient.UserId }, new object[] { ProxyMessage(0) });
		StandIn.Frame();
		Assert.Equal(4f, Assert.Single(chat.proxies).Value.transform.position.x);

		for (int i = 10; i < 20; i++)
			chat.OnGetMessages("5", new[] { i + "~P" + i }, new object[] { ProxyMessage(0) });
		// Ten more senders arrive, but the count stops at 8.
		Assert.Equal(8, chat.proxies.Count);
		StandIn.Frames(540);
		Assert.Empty(chat.proxies);
		// Unity's == operator reports a destroyed proxy as null.
		Assert.True(proxy == null);
	}

	[Fact]
	public void JoiningARoomSubscribesGreetsAndKeepsItsLinesUntilLeaving()
	{
		string entered = null;
		SocialServer.onEnterRoom = channel => entered = channel;
		// Room "7" is joined on channel "Chat7".
		UGenChat.JoinRoom("7");
		ChatClient ava = Other("1~Ava", "Chat7");
		StandIn.Frame();
		Assert.Equal(("Chat7", LoginManager.player.name + ": Hi everyone!"), (entered, SocialServer.roomLines.Last()));

		ava.PublishMessage("Chat7", new object[] { "hello" });
		StandIn.Frame();
		UGenChat.LeaveRoom();
		ava.PublishMessage("Chat7", new object[] { "bye" });
		StandIn.Frames(2);
		// The line sent after LeaveRoom is not kept, so the last line is the one sent before
		// leaving.
		Assert.Equal("Ava: hello", SocialServer.roomLines.Last());
		Assert.Null(UGenChat.roomChatChannel);
	}

	[Fact]
	public void AFriendsStatusUpdateReachesTheirProfile()
	{
		ChatClient ava = Other("1~Ava");
		Assert.True(StandIn.Until(() => ProfileData.Get("1~Ava") != null, 10));
		ava.SetOnlineStatus((int)OnlineStatus.online, new object[] { null, "room9", "https://cdn.example.com/ava2.png" });
		StandIn.Frame();
		ProfileData profile = ProfileData.Get("1~Ava");
		// The second and third entries of the status message become the room instance and the
		// avatar image URL.
		Assert.Equal((OnlineStatus.online, "room9", "https://cdn.example.com/ava2.png"), (profile.onlineStatus, profile.photonRoomInstance, profile.avatarImageUrl));
	}

	[Fact]
	public void UserIdsAreUgidTildeName()
	{
		Assert.Equal(("Zed", 3, "3~Zed"), (UGenChat.UserIdToName("3~Zed"), UGenChat.UserIdToUgid("3~Zed"), UGenChat.UgidAndNameToUserId(3, "Zed")));
		Assert.Equal(("Zed", 0), (UGenChat.UserIdToName("Zed"), UGenChat.UserIdToUgid("Zed")));
		// A user id without a tilde yields the whole string as the name and 0 as the ugid, and
		// each of the two calls logs one error.
		Assert.Equal(2, logs.Count(l => l.type == LogType.Error && l.message == "Invalid userId Zed"));
	}
}
