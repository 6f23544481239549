using Newtonsoft.Json;
using UnityEngine.Networking;

/// <summary>
/// A failed call: the code and message of the backend's error body, or of the failed connection.
/// </summary>
public class ErrorMap
{
	public int code;
	public string message;

	internal static ErrorMap From(UnityWebRequest request)
	{
		ErrorMap error = null;
		try
		{
			error = JsonConvert.DeserializeObject<ErrorMap>(request.downloadHandler.text ?? "");
		}
		catch (JsonException)
		{
		}
		if (error == null || error.message == null)
			error = new ErrorMap { code = (int)request.responseCode, message = request.error };
		return error;
	}

	public override string ToString()
	{
		return code + " " + message;
	}
}
