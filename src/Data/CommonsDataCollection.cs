/// <summary>
/// The data of the commons.
/// </summary>
[System.Serializable]
public class CommonsDataCollection
{
}
