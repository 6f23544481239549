using UnityEngine;

/// <summary>
/// The capsule opening shown on the mobile screen, with its reward card.
/// </summary>
public class CapsulePresentation : MonoBehaviour
{
	public CapsuleRewardsView CapsuleRewardsView;
}
