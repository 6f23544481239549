using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// A gizmo the player built: its name and the blocks in it by block id.
/// </summary>
public class GizmoRecord
{
	public int id;
	public string GizmoName;
	public Dictionary<string, int> blocks = new Dictionary<string, int>();

	/// <summary>
	/// The block counts as JSON, to be handed back to the player when the gizmo is deleted.
	/// </summary>
	public string GetBlocksSerializedForDeleting()
	{
		return JsonConvert.SerializeObject(blocks);
	}
}
