/*
 * Holds the scale bounds, animation time and target RectTransform for an upgrade notification.
 * Only RegisterPosition is defined, and it just stores the target.
 */
using UnityEngine;
using BellaRenEx;

public class TinkeringUpgradeNotification : MonoBehaviour
{
	[SerializeField] private RectTransform		scaleTransform	= null;
	[SerializeField] private Vector3			maxScale		= new Vector3(1.1f, 1.1f, 1.1f);
	[SerializeField] private Vector3			minScale		= new Vector3(0.9f, 0.9f, 0.9f);
	[SerializeField] private float				animTime		= 0.5f;

	private RectTransform	targetTransform	= null;
	private bool			useMax			= true;
	private float			flipTime		= 0f;

	public void RegisterPosition(RectTransform target)
	{
		targetTransform = target;
	}
}
