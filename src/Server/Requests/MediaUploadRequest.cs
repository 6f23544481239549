/*
 * Server request that posts the given bytes and headers to _u.Server.game plus "media/upload".
 */
using System.Collections.Generic;

/// <summary>
/// Uploads a media file.
/// </summary>
public class MediaUploadRequest : _u.ServerRequest<MediaUploadResponse>
{
	public override string Endpoint	=> _u.Server.game + "media/upload";

	public MediaUploadRequest (byte[] _postData, Dictionary<string, string> headers) : base (_postData, null, headers) {}
}
