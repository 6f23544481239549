using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps a HUD element up while hits accumulate: each start counts one more hit and shows it for
/// holdSeconds; when that runs out with no new hit, it hides and the count starts over.
/// </summary>
public class AccumulatorCounter : MonoBehaviour
{
	[SerializeField]
	float holdSeconds = 2f;

	public int count;

	Coroutine animTRoutine;

	public void StartAccumulatorCounter()
	{
		if (animTRoutine != null) StopCoroutine(animTRoutine);
		count++;
		gameObject.SetActive(true);
		animTRoutine = StartCoroutine(Hold());
	}

	/// <summary>
	/// Stops the counter and starts its count over.
	/// </summary>
	public void ResetAnimTRoutine()
	{
		if (animTRoutine != null) StopCoroutine(animTRoutine);
		animTRoutine = null;
		count = 0;
	}

	IEnumerator Hold()
	{
		yield return new WaitForSeconds(holdSeconds);
		ResetAnimTRoutine();
		gameObject.SetActive(false);
	}
}
