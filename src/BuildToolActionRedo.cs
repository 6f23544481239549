/// <summary>
/// Redoes the last undone action on release, and counts the redo and plays a sound only when
/// UndoStack.Redo succeeds. Awake registers the component with MobileBuildToolController.
/// </summary>
public class BuildToolActionRedo : BuildToolAction {
    private void Awake() {
		if(MobileBuildToolController.instance != null) MobileBuildToolController.instance.redoAction = this;
	}

	public override void OnPointerUp() {
		if (UndoStack.Redo()) {
			SelectionStateManager.instance.redos++;
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtVector3AndForget("redo", transform.position);
		}
	}
}
