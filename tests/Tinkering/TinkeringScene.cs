using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Server = _u.Server;

/// <summary>
/// The host's scene on a backend of its own, signed in, with the tinkering screen built.
/// </summary>
public abstract class TinkeringScene : SceneTest
{
	private readonly BackendFixture fixture = new BackendFixture();
	protected readonly TinkeringController controller;
	protected TinkeringView view => controller.TinkeringView;
	protected TinkeringUI.Gadget rocket => controller.Gadgets[0];

	protected TinkeringScene()
	{
		fixture.PointServerAtBackend();
		BellaRen.lorrenHeaders.Clear();
		LoginManager.playerIsLoaded = false;
		Program.BuildScene(Path.Combine(AppContext.BaseDirectory, "scene.json"));
		controller = SingleMonoBehaviour<TinkeringController>.instance;
		Assert.True(StandIn.Until(() => controller.Gadgets.Length > 0, 20));
	}

	protected static string[] Texts(Component root) => root.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).ToArray();

	/// <summary>
	/// The part ids of the player's rocket launcher loadout on the backend.
	/// </summary>
	protected int[] SavedParts()
	{
		PlayerResponse reply = null;
		Server.instance.GetPlayerRecord(r => reply = r);
		StandIn.Frame();
		return reply.gadget_loadouts.Single(l => l.gadget == 1).parts;
	}

	public override void Dispose()
	{
		base.Dispose();
		fixture.Dispose();
	}
}
