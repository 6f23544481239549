using System;

namespace BellaRenEx
{
	public static class EventEx
	{
		/// <summary>
		/// Adds the handler unless it is already there, so a listener enabled again is not called twice.
		/// </summary>
		public static void AddOnce<T>(ref Action<T> action, Action<T> handler)
		{
			action -= handler;
			action += handler;
		}
	}
}
