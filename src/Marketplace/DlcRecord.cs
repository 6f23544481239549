/// <summary>
/// A DLC that the store sells.
/// </summary>
public class DlcRecord
{
	public int id;
}
