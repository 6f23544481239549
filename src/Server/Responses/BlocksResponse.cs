/// <summary>
/// Building blocks and their groups.
/// </summary>
public class BlocksResponse
{
}
