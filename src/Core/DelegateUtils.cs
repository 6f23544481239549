using System;

/// <summary>
/// Helpers that turn methods into callbacks.
/// </summary>
public static class DelegateUtils
{
	/// <summary>
	/// Binds the argument now and gives a callback that takes none: CurryZero(f)(x)() runs f(x).
	/// </summary>
	public static Func<T, Action> CurryZero<T>(Action<T> action)
	{
		return value => () => action(value);
	}
}
