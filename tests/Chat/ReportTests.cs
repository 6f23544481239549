/*
 * Walks ReportManager through reporting player 2. The constructor points the game endpoint at a
 * capturing endpoint and shows the report menu for that profile. The tests then call the UE_
 * handlers the UI would call. They read private fields by reflection to set input text and to
 * inspect buttons and containers.
 */
using System.Reflection;
using TMPro;
using UI.Systems.Social.Privacy;
using UI.Systems.Social.Profile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Reporting a player from their profile: the report menu's steps, the report sent and the block.
/// </summary>
public class ReportTests : SceneTest
{
	private readonly CapturingEndpoint endpoint = new CapturingEndpoint();
	private readonly ReportManager report;

	public ReportTests()
	{
		_u.Server.game = endpoint.Url;
		StandIn.Spawn<_u.Server>("Server");
		report = StandIn.Spawn<ReportManager>("Report");
		ReportManager.instance.Show(new ProfileData { ugid = 2, name = "Bo" });
	}

	public override void Dispose()
	{
		endpoint.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Private instance fields are read by name. If a field is renamed, GetField returns null and
	/// the call throws.
	/// </summary>
	private T Field<T>(string name) => (T)typeof(ReportManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report);

	[Fact]
	public void AReportWithAReasonAndACommentIsSentToTheBackend()
	{
		report.UE_SetReasonOffensive();
		report.UE_Continue();
		Field<TMP_InputField>("_additionCommentsInput").text = "rude";
		report.UE_Submit();
		StandIn.Frame();
		// The report is a form-encoded POST with ugid, reason and comments.
		Assert.Equal(("POST", "/player/report", "ugid=2&reason=Offensive&comments=rude"), endpoint.Last);
	}

	[Fact]
	public void ContinueNeedsAReasonAndANameSubmitACommentAndNotAgainWithinTenSeconds()
	{
		Button next = Field<Button>("_continueButton"), submit = Field<Button>("_submitButton");
		Assert.False(next.interactable);
		report.UE_SetReasonCheating();
		Assert.True(next.interactable);
		// Clearing the prefilled name disables Continue again, even though a reason has been
		// chosen.
		Field<TMP_InputField>("_usernameInput").text = "";
		Assert.False(next.interactable);

		var comment = Field<TMP_InputField>("_additionCommentsInput");
		comment.text = "x";
		// Typing a comment and then clearing it leaves Submit disabled.
		comment.text = "";
		Assert.False(submit.interactable);
		comment.text = "cheats";
		Assert.True(submit.interactable);

		report.UE_Submit();
		// The second submit, 599 frames after the first, is refused. The third, 601 frames after
		// the first, is sent, so only two requests arrive.
		StandIn.Frames(599);
		report.UE_Submit();
		StandIn.Frames(2);
		report.UE_Submit();
		StandIn.Frame();
		Assert.Equal(2, endpoint.requests.Count);
	}

	[Fact]
	public void BackReturnsToTheReasonsAndABlockIsAppliedOnlyOnExit()
	{
		report.UE_Continue();
		report.UE_Back();
		Assert.True(Field<RectTransform>("_reasonContainer").gameObject.activeSelf);
		Assert.False(Field<RectTransform>("_additionalCommentsContainer").gameObject.activeSelf);

		report.UE_ToggleBlock();
		Assert.True(Field<GameObject>("_blockCheckmark").activeSelf);
		// Toggling shows the checkmark, but nothing is stored yet.
		Assert.Null(PlayerPrefs.GetString("blocked", null));
		report.UE_Exit();
		// On exit, the blocked list in PlayerPrefs gains the ugid~name id followed by a newline.
		Assert.Equal("2~Bo\n", PlayerPrefs.GetString("blocked", null));
		Assert.False(Field<RectTransform>("_container").gameObject.activeSelf);
	}
}
