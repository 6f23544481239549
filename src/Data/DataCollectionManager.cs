/// <summary>
/// The game's data collections.
/// </summary>
public class DataCollectionManager : SingleMonoBehaviour<DataCollectionManager>
{
	public EmojiDataCollection EmojiData = new EmojiDataCollection();
}
