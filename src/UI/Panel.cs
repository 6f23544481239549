using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One panel of a screen: turning it on runs its turn-on actions, then its fade-in; the back
/// button calls OnLeave.
/// </summary>
public class Panel : MonoBehaviour
{
	public UnityEvent turnOnActions = new UnityEvent();

	public void TurnOn()
	{
		gameObject.SetActive(true);
		turnOnActions.Invoke();
		OnFadeIn();
	}

	public void TurnOff()
	{
		gameObject.SetActive(false);
	}

	protected virtual void OnFadeIn()
	{
	}

	/// <summary>
	/// exit leaves the whole screen rather than going back to the previous panel.
	/// </summary>
	public virtual void OnLeave(bool exit)
	{
	}
}
