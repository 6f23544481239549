/// <summary>
/// The player's tokens.
/// </summary>
public class TokensResponse
{
	public class Tokens
	{
		public TokenRecord[] records;
	}

	public Tokens tokens;
}
