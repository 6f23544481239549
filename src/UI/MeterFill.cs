using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills its graphic to the share of a value in its maximum.
/// </summary>
public class MeterFill : MonoBehaviour
{
	public Image FillGraphic;

	public void Fill(float value, float maximum)
	{
		if (FillGraphic != null)
			FillGraphic.fillAmount = maximum > 0 ? value / maximum : 0f;
	}
}
