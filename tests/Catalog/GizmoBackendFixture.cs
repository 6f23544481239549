using System;
using System.IO;
using GameServer;
using Newtonsoft.Json.Linq;

/// <summary>
/// A stand-in backend whose new players start with a saved gizmo built of 4 cubes (block 1).
/// </summary>
public sealed class GizmoBackendFixture : IDisposable
{
	public readonly Backend backend;

	public GizmoBackendFixture()
	{
		JObject seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
		seed["newPlayer"]["gizmos"] = JArray.Parse("[{ id: 1, title: 'Tower', blocks: { '1': 4 } }]");
		string file = Path.GetTempFileName();
		File.WriteAllText(file, seed.ToString());
		backend = Backend.Start(0, file);
	}

	public void Dispose() => backend.Dispose();
}
