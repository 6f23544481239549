using UnityEngine;

/// <summary>
/// A menu window with a single instance: Push shows it on top of WindowManager.stack, Pop takes
/// it off and hides it.
/// </summary>
public class SingleWindow<T> : SingleMonoBehaviour<T> where T : MonoBehaviour
{
	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
	}

	public virtual void Push(bool isModal = false)
	{
		if (!WindowManager.stack.Contains(this))
			WindowManager.stack.Push(this);
		gameObject.SetActive(true);
	}

	public virtual void Pop()
	{
		if (WindowManager.stack.Count > 0 && WindowManager.stack.Peek() == this)
			WindowManager.stack.Pop();
		gameObject.SetActive(false);
	}
}
