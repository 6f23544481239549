/*
 * Points Server at a CapturingEndpoint and checks the method, path and decoded form body of each
 * call, with user and player ugid 42. Sent lets one frame pass and returns the last captured
 * request.
 */
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using Server = _u.Server;

/// <summary>
/// The forms and paths Server builds, as the backend receives them.
/// </summary>
public class ServerFormTests : SceneTest
{
	private readonly CapturingEndpoint endpoint = new CapturingEndpoint();
	private readonly Server server;

	public ServerFormTests()
	{
		// Set before the Server is spawned, so its calls go to the endpoint.
		Server.game = endpoint.Url;
		server = StandIn.Spawn<Server>("Server");
		LoginManager.user = new LoginManager.UserData { ugid = 42 };
		LoginManager.player = new PlayerRecord { ugid = 42 };
	}

	public override void Dispose()
	{
		endpoint.Dispose();
		base.Dispose();
	}

	private (string method, string path, string body) Sent()
	{
		StandIn.Frame();
		return endpoint.Last;
	}

	[Fact]
	public void SearchLeavesOutOneOrTwoCharacterStringsAndRepeatsTags()
	{
		// The two-character search string is left out, and each tag becomes its own tag field.
		server.PostSearchArena(new SearchArenasData { TimePeriod = "7", SortOrder = "newest", SearchString = "ab", Page = 2, Tags = new[] { "race", "maze" } });
		Assert.Equal(("POST", "/arenas/search", "time_period=7&sort_order=newest&page=2&tag=race&tag=maze"), Sent());

		server.PostSearchArena(new SearchArenasData { SearchString = "abc" });
		Assert.Contains("search_string=abc", Sent().body);
	}

	[Fact]
	public void UgidIsSentOnlyWhenPositive()
	{
		// A ugid of 0 adds no ugid field, while 7 is appended as ugid=7 at the end.
		server.ModifyCurrency("credits", "add", 5, 0);
		Assert.Equal("method=add&amount=5&type=credits", Sent().body);

		server.ModifyCurrency("credits", "add", 5, 7);
		Assert.EndsWith("&ugid=7", Sent().body);
	}

	[Fact]
	public void LoadoutsSendTheirKindAndEachIdAsAnObjectField()
	{
		server.PostCreateGadgetLoadout(new[] { "11", "12" });
		Assert.Equal(("POST", "/player/42/loadout", "kind=gadget&object=11&object=12"), Sent());

		server.PostUpdateGizmoLoadout(5, new[] { 3 });
		Assert.Equal(("POST", "/player/42/loadout/5", "kind=gizmo&object=3"), Sent());
	}

	[Fact]
	public void GizmoPathCarriesTheIdOnlyWhenSet()
	{
		// Without an id the path stops at gizmo. With id 7 the id is appended to the path and the
		// blocks are sent as JSON.
		server.DeleteGizmo(new GizmoRecord { GizmoName = "Car" });
		Assert.Equal("/player/42/gizmo", Sent().path);

		var gizmo = new GizmoRecord { id = 7, GizmoName = "Car" };
		gizmo.blocks["stone"] = 3;
		server.DeleteGizmo(gizmo);
		// Sent is called once for the path. The body comes from Last, so no second frame passes.
		Assert.Equal(("/player/42/gizmo/7", "title=Car&blocks={\"stone\":3}"), (Sent().path, endpoint.Last.body));
	}

	[Fact]
	public void PartUpgradeAndRewardRecordsUseTheirOwnNames()
	{
		Assert.Equal(endpoint.Url + "player/part/42/upgrade", new UpgradePlayerPart(42, null).Endpoint);
		// The JSON field new maps to newQuantity.
		Assert.Equal(3, JsonConvert.DeserializeObject<PartRewardRecord>("{\"new\": 3}").newQuantity);
	}
}
