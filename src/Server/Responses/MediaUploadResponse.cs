/// <summary>
/// The reply to a media upload.
/// </summary>
public class MediaUploadResponse
{
}
