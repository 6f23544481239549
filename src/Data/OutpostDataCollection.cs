/// <summary>
/// The outposts: the names the commons instances are called by.
/// </summary>
[System.Serializable]
public class OutpostDataCollection
{
	public string[] names = new string[0];

	public string[] GetAllDataNames()
	{
		return names;
	}
}
