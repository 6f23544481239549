/*
 * Gives a new Future<T> of the requested type via its parameterless constructor.
 */
namespace BellaRenEx.TRoutines
{
	public static class Future
	{
		public static Future<T> Create<T>()
		{
			return new Future<T>();
		}
	}
}
