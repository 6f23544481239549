/// <summary>
/// The character endpoint's reply type.
/// </summary>
public class UpdateCharacterEndpoint
{
	public class Response
	{
		public Character character;
	}
}
