/// <summary>
/// The game's data collections, set in the scene.
/// </summary>
public class DataCollectionManager : SingleMonoBehaviour<DataCollectionManager>
{
	public CommonsDataCollection CommonsData = new CommonsDataCollection();
	public OutpostDataCollection OutpostData = new OutpostDataCollection();
}
