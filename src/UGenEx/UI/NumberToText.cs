using TMPro;
using UnityEngine;

namespace UGenEx.UI
{
	/// <summary>
	/// Shows a number in a text label, written when the number is set and each time the component is
	/// enabled.
	/// </summary>
	public class NumberToText : MonoBehaviour
	{
		public TextMeshProUGUI Text;

		int textNumberValue;

		public int TextNumberValue
		{
			get => textNumberValue;
			set
			{
				textNumberValue = value;
				Refresh();
			}
		}

		void OnEnable() => Refresh();

		void Refresh() => Text.SetText(textNumberValue.ToString());
	}
}
