/// <summary>
/// Serializable class with no fields; LoadoutRecord creates one for its meta field.
/// </summary>
[System.Serializable]
public class LoadoutMetadata
{
}
