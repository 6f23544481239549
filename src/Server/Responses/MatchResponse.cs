/// <summary>
/// The match endpoint's reply type.
/// </summary>
public class MatchResponse
{
	public class Data
	{
	}
}
