/// <summary>
/// The battery's charges and the seconds until the next one (none when it is full).
/// </summary>
public class PlayerTokensTimersResponse
{
	public class Timers
	{
		public int remaining;
		public int? unit_wait;
	}

	public Timers timers;
}
