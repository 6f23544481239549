using System;

/// <summary>
/// The build tool on mobile, with its action buttons.
/// </summary>
public class MobileBuildToolController : SingleMonoBehaviour<MobileBuildToolController>
{
	/// <summary>
	/// Set by the redo button itself when it wakes.
	/// </summary>
	[NonSerialized]
	public BuildToolActionRedo redoAction;
}
