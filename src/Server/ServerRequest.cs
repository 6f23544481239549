using System;
using System.Collections;
using System.Collections.Generic;
using BellaRenEx.TRoutines;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace _u
{
	/// <summary>
	/// One call to the backend: a POST of the form data when there is a body, else a GET, with the
	/// session headers. The JSON reply goes to the success handler as T; an HTTP error or an
	/// unreadable reply goes to the error handler as an ErrorMap, or to the log when there is none.
	/// </summary>
	public class ServerRequest<T>
	{
		private readonly string url;
		private readonly byte[] postData;
		private readonly Dictionary<string, string> headers;
		protected string[] urlParams;

		public ServerRequest(string url) : this(url, null)
		{
		}

		public ServerRequest(string url, WWWForm form)
		{
			this.url = url;
			postData = form?.data;
			headers = form?.headers;
		}

		public ServerRequest(byte[] postData, string[] urlParams, Dictionary<string, string> headers)
		{
			this.postData = postData;
			this.urlParams = urlParams;
			this.headers = headers ?? new WWWForm().headers;
		}

		public virtual string Endpoint => url;

		public IEnumerator SubmitRequest(Action<T> successHandler, Action<ErrorMap> errorHandler, bool isBlocking, Future<T> future = null)
		{
			string method = postData == null ? "GET" : "POST";
			using (UnityWebRequest request = new UnityWebRequest(Endpoint, method, new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData)))
			{
				foreach (KeyValuePair<string, string> header in BellaRen.lorrenHeaders)
					request.SetRequestHeader(header.Key, header.Value);
				if (postData != null)
					foreach (KeyValuePair<string, string> header in headers)
						request.SetRequestHeader(header.Key, header.Value);

				yield return request.SendWebRequest();

				ErrorMap error = null;
				T reply = default;
				if (request.result == UnityWebRequest.Result.Success)
				{
					try
					{
						reply = JsonConvert.DeserializeObject<T>(request.downloadHandler.text);
					}
					catch (JsonException e)
					{
						error = new ErrorMap { code = (int)request.responseCode, message = "Unreadable reply: " + e.Message };
					}
				}
				else
					error = ErrorMap.From(request);

				if (error == null)
				{
					future?.Complete(reply);
					successHandler?.Invoke(reply);
				}
				else
				{
					future?.Fail(error);
					if (errorHandler != null)
						errorHandler(error);
					else
						Debug.LogError(method + " " + Endpoint + " failed: " + error);
				}
			}
		}
	}
}
