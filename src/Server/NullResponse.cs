/// <summary>
/// The reply of a call whose answer is not read.
/// </summary>
public class NullResponse
{
}
