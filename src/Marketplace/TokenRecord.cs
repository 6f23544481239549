/// <summary>
/// How many tokens of a type the player holds; all holds the records last read from the backend.
/// </summary>
public class TokenRecord
{
	public int type;
	public int count;

	public static TokenRecord[] all;

	public static void Set(TokenRecord[] records)
	{
		all = records;
	}
}
