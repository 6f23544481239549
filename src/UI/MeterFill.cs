/*
 * Animates an Image's fillAmount from its current value to a target over a given time, stopping
 * any fill still running first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills its graphic to an amount over a time.
/// </summary>
public class MeterFill : MonoBehaviour
{
	public Image FillGraphic;
	private Coroutine filling;

	public void Fill(float amount, float time)
	{
		if (filling != null)
			StopCoroutine(filling);
		if (FillGraphic != null)
			filling = StartCoroutine(FillOver(amount, time));
	}

	private IEnumerator FillOver(float amount, float time)
	{
		float from = FillGraphic.fillAmount;
		// A time of zero or less skips the loop, so the final line sets the amount at once.
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			FillGraphic.fillAmount = Mathf.Lerp(from, amount, t / time);
			yield return null;
		}
		FillGraphic.fillAmount = amount;
	}
}
