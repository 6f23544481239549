/// <summary>
/// What an arena search asks for.
/// </summary>
public class SearchArenasData
{
	public string TimePeriod;
	public string SortOrder;
	public string SearchString;
	public int Page;
	public string[] Tags;
}
