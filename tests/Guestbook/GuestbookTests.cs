/*
 * Drives the guestbook window in a scene built from scene.json against the backend fixture. A
 * visitor picks emojis that are posted on dismiss, and a repeat visit within a time window updates
 * the same entry. The home owner sees the visitor list. Each test reopens the window for an arena
 * through Open and reads its state back through the strip, label and visitor helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Server = _u.Server;

/// <summary>
/// The guestbook window on the stand-in backend: a visitor's picks and their entry, the owner's list.
/// </summary>
public class GuestbookTests : SceneTest, IClassFixture<BackendFixture>
{
	private readonly GuestbookMenuController guestbook;
	private readonly GuestbookEmojiElement[] buttons;
	private readonly Transform strip;

	public GuestbookTests(BackendFixture fixture)
	{
		fixture.PointServerAtBackend();
		// Cleared before the scene is built, so the wait at the end of the constructor only passes
		// once this scene's sign-in finishes.
		LoginManager.playerIsLoaded = false;
		Program.BuildScene(Path.Combine(AppContext.BaseDirectory, "scene.json"));
		guestbook = Object.FindObjectOfType<GuestbookMenuController>(true);
		buttons = guestbook.GetComponentsInChildren<GuestbookEmojiElement>(true);
		strip = Child("EmojiStrip");
		Assert.True(StandIn.Until(() => LoginManager.playerIsLoaded, 10));
	}

	private void Open(int arena)
	{
		// The window is popped before the home loads and pushed a frame later, so it refills for
		// the newly loaded arena. The tests pass the negated owner ugid, such as Open(-me) for the
		// signed-in user's own home.
		guestbook.Pop();
		SingleMonoBehaviour<SaveLoadManager>.instance.LoadHome(arena);
		StandIn.Frame();
		guestbook.Push();
		StandIn.Frames(5);
	}

	private Transform Child(string name) => guestbook.GetComponentsInChildren<Transform>(true).First(t => t.name == name);

	private string Label() => Child("guestbookSubmitLabel").GetComponent<TextMeshProUGUI>().text;

	/// <summary>
	/// Sprite names of the strip's active children in sibling order. Hidden slots drop out, and the
	/// order shows how the picks were packed.
	/// </summary>
	private string[] Strip() => strip.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Image>().sprite.name).ToArray();

	private string[] Visitors() => guestbook.GetComponentsInChildren<GuestbookVisitorElement>().Select(v => v.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();

	[Fact]
	public void AVisitorsPicksPostedOnDismissReachTheOwnerNewestFirst()
	{
		Open(-1);
		Assert.Equal("Ava's Guestbook", Child("guestbookTitle").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("SUBMIT", Label());
		buttons[1].UE_SelectEmoji();
		buttons[3].UE_SelectEmoji();
		Assert.Equal(new[] { "heart", "wow" }, Strip());
		guestbook.Dismiss();
		StandIn.Frame();

		// Becoming the owner and pushing again fetches the list. With newest first, the entry just
		// posted comes before the older one.
		NetworkManager.ownsLevel = true;
		guestbook.Push();
		StandIn.Frames(5);
		// The entry of a player who has left (no profile) is skipped.
		Assert.Equal(new[] { LoginManager.player.name, "Bo" }, Visitors());
		Assert.Equal(new[] { "heart", "wow" }, guestbook.GetComponentsInChildren<GuestbookVisitorElement>()[0].GetComponentsInChildren<Image>().Select(i => i.sprite?.name).Take(2));
	}

	[Fact]
	public void AtMostFourDifferentPicksAndRemovingOnePacksTheStrip()
	{
		Open(-2);
		buttons[0].UE_SelectEmoji();
		buttons[1].UE_SelectEmoji();
		// Heart is already picked through button 1, so AddEmoji refuses the duplicate and the
		// count stays 2.
		guestbook.AddEmoji(buttons[2], Emote.heart);
		Assert.Equal(2, guestbook.EmojiCount);
		buttons[2].UE_SelectEmoji();
		buttons[3].UE_SelectEmoji();
		// A fifth pick is refused once four are held.
		guestbook.AddEmoji(buttons[0], Emote.cool);
		Assert.Equal(new[] { "smile", "heart", "laugh", "wow" }, Strip());

		// Selecting a picked button again removes its emoji and the rest close up. Picking it
		// again appends it at the end.
		buttons[1].UE_SelectEmoji();
		Assert.Equal(new[] { "smile", "laugh", "wow" }, Strip());
		buttons[1].UE_SelectEmoji();
		Assert.Equal(new[] { "smile", "laugh", "wow", "heart" }, Strip());

		// Fewer emojis set than the strip holds count as they are.
		guestbook.SetEmojis(new[] { Emote.smile });
		Assert.Equal(1, guestbook.EmojiCount);
	}

	[Fact]
	public void WithinAHundredSecondsDismissUpdatesTheEntryThenANewOneIsMade()
	{
		Open(-2);
		buttons[0].UE_SelectEmoji();
		guestbook.Dismiss();
		StandIn.Frame();
		// Entries are kept in PlayerPrefs under guestbookPPKey plus the owner number, which is 2
		// for Open(-2).
		string entry = PlayerPrefs.GetString(GuestbookMenuController.guestbookPPKey + 2, "");

		Open(-2);
		Assert.Equal("UPDATE", Label());
		Assert.Equal(new[] { "smile" }, Strip());
		buttons[2].UE_SelectEmoji();
		guestbook.Dismiss();
		StandIn.Frame();
		// The second dismiss reuses the stored entry rather than making a new one.
		Assert.Equal(entry, PlayerPrefs.GetString(GuestbookMenuController.guestbookPPKey + 2, ""));

		Open(-1);
		Assert.Equal("SUBMIT", Label());
		Assert.Empty(Strip());
		Open(-2);
		Assert.Equal(new[] { "smile", "laugh" }, Strip());

		// A zero timestamp makes the stored entry too old to update. The window starts fresh, and
		// dismiss then makes a new entry.
		PlayerPrefs.SetInt(GuestbookMenuController.guestbookPPTimestamp + 2, 0);
		Open(-2);
		Assert.Equal("SUBMIT", Label());
		Assert.Empty(Strip());
		guestbook.Dismiss();
		StandIn.Frame();
		Assert.NotEqual(entry, PlayerPrefs.GetString(GuestbookMenuController.guestbookPPKey + 2, ""));
	}

	[Fact]
	public void TheOwnerSeesTheNoVisitorsLabelOrAtMostTwentyEntries()
	{
		int me = LoginManager.user.ugid;
		Open(-me);
		Assert.True(Child("noVisitorsLabelGroup").gameObject.activeSelf);
		Assert.False(strip.gameObject.activeInHierarchy);
		Assert.False(buttons[0].gameObject.activeInHierarchy);
		Assert.Empty(Visitors());

		// Twenty-one entries are posted to the user's own guestbook, one more than the list shows.
		for (int i = 0; i < 21; i++)
			Server.Send<GuestbookEntryResponse>("home/" + me + "/guestbook", BellaRen.Form("emoji", "smile"), null);
		StandIn.Frame();
		Open(-me);
		Assert.False(Child("noVisitorsLabelGroup").gameObject.activeSelf);
		Assert.Equal(20, Visitors().Length);

		// An owner whose profile can't be loaded is left out, and the list still shows.
		var response = new GuestbookEntriesResponse
		{
			owners = new[] { new PlayerRecord { ugid = 2, name = "Bo" }, new PlayerRecord { ugid = 999, name = "Gone" } },
			entries = new[] { new GuestbookEntry { player = 999, emojis = new string[0] }, new GuestbookEntry { player = 2, emojis = new string[0] } },
		};
		// GuestbookResponse is non-public, so it is invoked by reflection. The reply lists player
		// 999, whose entry the test expects to be dropped.
		typeof(GuestbookMenuController).GetMethod("GuestbookResponse", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(guestbook, new object[] { response });
		StandIn.Frames(5);
		Assert.Equal(new[] { "Bo" }, Visitors());
	}
}
