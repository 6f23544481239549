/*
 * Drives the battery shop menu end to end against a local backend fixture that is built anew for
 * each test. The constructor signs a new player in and spawns the scene objects the menu talks to.
 * Each test opens the menu, reads its labels and meters, and buys through the confirmation dialog.
 * It then checks both the backend's record and the client's own copy of the player. BackendRecord
 * asks the server for the timers and the player record, then waits one frame so both callbacks
 * have run.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Server = _u.Server;

/// <summary>
/// The battery shop through BatteryMenuController on a new stand-in backend per test, whose new player
/// has 2 charges and 40 crystals.
/// </summary>
public class BatteryMenuTests : SceneTest
{
	private readonly BackendFixture fixture = new BackendFixture();
	private readonly Server server;
	private readonly BatteryMenuController menu;
	private readonly VendingMachineMenu vendingMachine;

	public BatteryMenuTests()
	{
		// The backend is pointed at before Server spawns. The static headers and login flags are
		// reset because static fields keep their values from one test to the next in the same
		// process.
		fixture.PointServerAtBackend();
		BellaRen.lorrenHeaders.Clear();
		LoginManager.playerIsLoaded = LoginManager.isLoggedInAndIsSceneLoaded = false;
		server = StandIn.Spawn<Server>("Server");
		StandIn.Spawn<MarketplaceController>("Marketplace");
		StandIn.Spawn<LoginManager>("Login");
		StandIn.Spawn<TopBar>("TopBar");
		// Both menus start inactive: the menu is shown only by Push, and the tests check whether
		// Pop activates the vending machine.
		menu = StandIn.Spawn<BatteryMenuController>("Battery", active: false);
		vendingMachine = StandIn.Spawn<VendingMachineMenu>("VendingMachine", active: false);
		// Every test relies on LoginManager.player, so construction fails unless the player has
		// loaded.
		Assert.True(StandIn.Until(() => LoginManager.playerIsLoaded, 10));
	}

	public override void Dispose()
	{
		base.Dispose();
		fixture.Dispose();
	}

	/// <summary>
	/// Passing true includes inactive children, because the confirmation dialog and the
	/// full-recharge button are looked up while hidden.
	/// </summary>
	private T Child<T>(string name) where T : Component => menu.GetComponentsInChildren<T>(true).First(c => c.name == name);

	private string Text(string name) => Child<TextMeshProUGUI>(name).text;

	private BatteryConfirmationController Confirmation => Child<BatteryConfirmationController>("confirmPurchase");

	// Each meter's gradient colour, or "empty" where it draws nothing.
	private string[] Meters() => menu.GetComponentsInChildren<BatteryMeter>().Select(m => m.Image.enabled ? m.Gradient.m_color1.ToString() : "empty").ToArray();

	private (int charges, int crystals) BackendRecord()
	{
		(int charges, int crystals) record = (-1, -1);
		// Each callback fills one half of the tuple; a half still at -1 means its callback had not
		// run by the end of the frame.
		server.GetPlayerTokenTimers(r => record.charges = r.timers.remaining);
		server.GetPlayerRecord(r => record.crystals = r.player.crystals);
		StandIn.Frame();
		return record;
	}

	private void Open()
	{
		menu.Push();
		// The menu gets 70 frames to settle before any label or meter is read.
		StandIn.Frames(70);
	}

	[Fact]
	public void PushShowsTheCountdownAndAConfirmedPartialRechargeBuysOneCharge()
	{
		Open();
		Assert.Equal("next battery charge in", Text("upperText"));
		Assert.Matches(@"^0:[0-5]\d:[0-5]\d$", Text("chargeTimer"));
		Assert.False(Child<Transform>("fullRechargeButton").gameObject.activeSelf);
		string[] meters = Meters();
		// With 2 charges, the first two meters share one colour, the third draws a different one
		// and the fourth is empty.
		Assert.Equal(new[] { meters[0], meters[0], meters[2], "empty" }, meters);
		Assert.NotEqual(meters[0], meters[2]);

		menu.RechargePartial();
		Assert.True(Confirmation.gameObject.activeSelf);
		Assert.Equal("30", Text("priceText"));
		Confirmation.ConfirmRecharge();
		StandIn.Frames(3);
		Assert.False(Confirmation.gameObject.activeSelf);
		// One charge is bought: 2 + 1 = 3 charges, and 40 - 30 = 10 crystals.
		Assert.Equal((3, 10), BackendRecord());
		Assert.Equal(10, LoginManager.player.crystals);
		// After the purchase, three meters show the first colour and the fourth takes the colour
		// the third had before.
		Assert.Equal(new[] { meters[0], meters[0], meters[0], meters[2] }, Meters());

		menu.Pop();
		Assert.True(vendingMachine.gameObject.activeSelf);
	}

	[Fact]
	public void AFullBatteryShowsNoCountdownAndIsNotRechargedAgain()
	{
		// The player gets 340 crystals and the token timer is reset with 2; the assertions below
		// show that this leaves the battery full.
		fixture.backend.Player(LoginManager.player.ugid)["crystals"] = 340;
		server.TokenTimerReset(2);
		StandIn.Frame();
		Open();
		Assert.Equal("your battery is fully charged!", Text("upperText"));
		Assert.Equal("", Text("chargeTimer"));
		Assert.Equal(1f, Child<CanvasGroup>("textGroup").alpha);
		// Opening a full battery must log no error.
		Assert.DoesNotContain(logs, l => l.type == LogType.Error);
		string[] meters = Meters();
		Assert.Equal(new[] { meters[0], meters[0], meters[0], meters[0] }, meters);
		Assert.NotEqual("empty", meters[0]);

		menu.RechargeFull();
		Assert.Equal("110", Text("priceText"));
		Confirmation.ConfirmRecharge();
		StandIn.Frames(3);
		// Crystals drop by the 110 price, 340 - 110 = 230, and the charge count reads 4.
		Assert.Equal((4, 230), BackendRecord());
	}

	[Fact]
	public void AnEmptyBatteryOffersTheFullRechargeButTooFewCrystalsOpenTheCrystalShop()
	{
		// Converting a token before opening leaves the battery empty, which makes the
		// full-recharge button visible.
		server.ConvertAndGetPlayerTokens(1, r => { });
		StandIn.Frame();
		Open();
		Assert.True(Child<Transform>("fullRechargeButton").gameObject.activeSelf);

		menu.RechargeFull();
		// With only 40 crystals against the full price, the crystal store opens instead of the
		// confirmation dialog.
		Assert.Contains(logs, l => l.message == "Store: purchase of crystals opened");
		Assert.False(Confirmation.gameObject.activeSelf);
		// Calling DoRecharge directly still changes nothing on the backend: charges stay at 0 and
		// crystals at 40.
		menu.DoRecharge(2, BatteryMenuController.rechargePriceFull);
		StandIn.Frames(3);
		Assert.Equal((0, 40), BackendRecord());

		menu.Pop();
		// Unlike in the first test, Pop here leaves the vending machine inactive.
		Assert.False(vendingMachine.gameObject.activeSelf);
	}
}
