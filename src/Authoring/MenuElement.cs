using UnityEngine;

namespace ObleNor.Authoring
{
	/// <summary>
	/// A level's tile in a menu, named after the level: the level and its author's ugid.
	/// </summary>
	public class MenuElement : MonoBehaviour
	{
		public LevelRecord activated;
		public int userID;

		/// <summary>
		/// Shows this level on the tutorial index's start-match card: Submit closes the window and
		/// loads the level, Close closes the card.
		/// </summary>
		public void OnPointerClick()
		{
			TutorialIndexController index = TutorialIndexController.instance;
			index.OpenStartMatchModal().Setup(this, () =>
			{
				index.Pop();
				SaveLoadManager.instance.LoadLevel(activated);
			}, () => index.CloseStartMatchModal());
		}
	}
}
