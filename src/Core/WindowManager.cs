using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The windows currently open, the top one last pushed.
/// </summary>
public static class WindowManager
{
	public static readonly Stack<MonoBehaviour> stack = new Stack<MonoBehaviour>();
}
