/*
 * Signs in through LoginManager against the backend fixture and checks typed replies and error
 * handling. It also checks how Server.Refresh spreads a player reply over the marketplace,
 * inventory, chat emojis, login and friends state. Static login flags and BellaRen.lorrenHeaders
 * are reset per test because they outlive each instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Server = _u.Server;

/// <summary>
/// Sign-in and calls through Server against the stand-in backend, and the player record applied.
/// </summary>
public class ServerTests : SceneTest, IClassFixture<BackendFixture>
{
	private Server server;

	public ServerTests(BackendFixture fixture)
	{
		fixture.PointServerAtBackend();
		BellaRen.lorrenHeaders.Clear();
		LoginManager.playerIsLoaded = LoginManager.isLoggedInAndIsSceneLoaded = false;
	}

	private void SignIn()
	{
		server = StandIn.Spawn<Server>("Server");
		StandIn.Spawn<MarketplaceController>("Marketplace");
		StandIn.Spawn<LoginManager>("Login");
		// Sign-in is judged by playerIsLoaded, which the constructor cleared. The wait gives up
		// after 10 and fails the assert.
		Assert.True(StandIn.Until(() => LoginManager.playerIsLoaded, 10));
	}

	[Fact]
	public void SignsInAtStartThenACallsTypedReplyReachesItsHandler()
	{
		SignIn();
		Assert.Equal(LoginManager.user.ugid, LoginManager.player.ugid);
		Assert.True(LoginManager.isLoggedInAndIsSceneLoaded);

		PlayerResponse reply = null;
		server.GetPlayerRecord(1, r => reply = r);
		StandIn.Frame();
		Assert.Equal("Ava", reply.player.name);
	}

	[Fact]
	public void AnErrorReplyReachesTheErrorHandlerAsAnErrorMapOrTheLog()
	{
		SignIn();
		ErrorMap error = null;
		// Player 9999 is not on the backend. With an error handler the 404 arrives as an ErrorMap,
		// and without one it is logged with the path.
		server.GetPlayerRecord(9999, r => { }, e => error = e);
		StandIn.Frame();
		Assert.Equal(404, error.code);
		Assert.False(string.IsNullOrEmpty(error.message));

		server.GetPlayerRecord(9999, r => { });
		StandIn.Frame();
		Assert.Contains(logs, l => l.type == LogType.Error && l.message.Contains("player/9999"));
	}

	[Fact]
	public void TheResponseTypesAttributeChoosesTheService()
	{
		SignIn();
		var form = new WWWForm();
		form.AddField("dname", "Nobody_here");
		VerifyUsernameResponse verified = null;
		// The same path and form are sent with two response types. The verify call succeeds, while
		// the FriendsResponse call goes to another service and gets a 404.
		Server.Send<VerifyUsernameResponse>("username/verify", form, r => verified = r);
		ErrorMap onGame = null;
		Server.Send<FriendsResponse>("username/verify", form, r => { }, e => onGame = e);
		StandIn.Frame();
		Assert.NotNull(verified);
		Assert.Equal(404, onGame.code);
	}

	[Fact]
	public void RefreshAppliesThePlayerRecordToEachSystem()
	{
		SignIn();
		var emojis = StandIn.Spawn<ChatEmoteList>("Emojis");
		StandIn.Spawn<SelfieCameraController>("Selfie");
		// The first chat emoji child is renamed smile, so with only smile owned, exactly one child
		// should remain after Refresh.
		emojis.transform.Cast<Transform>().First().gameObject.name = "smile";
		// Tokens of type 3 are applied first and land in currency as token3.
		Server.Refresh(new TokensResponse { tokens = new TokensResponse.Tokens { records = new[] { new TokenRecord { type = 3, count = 2 } } } });
		var loadout = new LoadoutRecord(1, new[] { 4, 5 });

		Server.Refresh(new PlayerResponse
		{
			player = new PlayerRecord { ugid = 1, credits = 70, crystals = 9 },
			gadget_loadouts = new[] { loadout }, gizmo_loadouts = new LoadoutRecord[0],
			dlc_owned = new[] { "dlc1" }, emojis = new[] { "smile" }, emotes = new[] { "wave" },
			characters = new Character[0], wearables = new string[0],
		});
		StandIn.Frame();

		MarketplaceController marketplace = SingleMonoBehaviour<MarketplaceController>.instance;
		Assert.Equal(new[] { loadout }, InventoryManager.currentGadgetLoadouts);
		Assert.Equal(new[] { "dlc1" }, marketplace.dlc_owned);
		Assert.Equal(new[] { "smile", "wave" }, marketplace.GetOwnedEmojisAndEmotes());
		Assert.Equal(1, emojis.GetComponentsInChildren<Transform>().Count(t => t != emojis.transform));
		// An empty characters array leaves no current character.
		Assert.Null(LoginManager.character);
		Assert.Equal((70, 9, 2), (InventoryManager.currency["credits"], InventoryManager.currency["crystals"], InventoryManager.currency["token3"]));
		Assert.Equal(new[] { 1 }, SocialServer.friends);
		Assert.Contains("TextMeshProUGUI[\"70\"]", marketplace.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.ToString()));
	}
}
