/// <summary>
/// The game's data collections, set in the scene.
/// </summary>
public class DataCollectionManager : SingleMonoBehaviour<DataCollectionManager>
{
	public EmojiDataCollection EmojiData = new EmojiDataCollection();
	public CommonsDataCollection CommonsData = new CommonsDataCollection();
	public OutpostDataCollection OutpostData = new OutpostDataCollection();
}
