/// <summary>
/// Avatar traits and their variants.
/// </summary>
public class TraitsResponse
{
}
