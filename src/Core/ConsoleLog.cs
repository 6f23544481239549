using TMPro;
using UnityEngine;

/// <summary>
/// The console's log: the lines written to it, one under the other.
/// </summary>
public class ConsoleLog : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI text = null;

	public void appendLogLine(string line)
	{
		text.text += line + "\n";
	}
}
