/*
 * Runs an HttpListener on a free loopback port and records every request so tests can read back
 * what was sent. A background loop answers until the listener closes, and Last gives the most
 * recent request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

/// <summary>
/// A local HTTP endpoint that records each request (method, path, body) and answers {}.
/// </summary>
public sealed class CapturingEndpoint : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	public readonly List<(string method, string path, string body)> requests = new List<(string, string, string)>();
	public readonly string Url;

	public CapturingEndpoint()
	{
		// Port 0 lets the OS pick a free port. The probe is stopped so the HttpListener can take
		// that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
		probe.Stop();
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	private async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				// GetContextAsync fails once Dispose closes the listener, which ends the loop.
				return;
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			// The list is filled on a pool thread while tests read it, so every access takes the
			// lock.
			lock (requests)
				requests.Add((context.Request.HttpMethod, context.Request.Url.AbsolutePath, WebUtility.UrlDecode(body)));
			byte[] reply = System.Text.Encoding.UTF8.GetBytes("{}");
			context.Response.OutputStream.Write(reply);
			context.Response.Close();
		}
	}

	public (string method, string path, string body) Last
	{
		get
		{
			lock (requests)
				return requests[requests.Count - 1];
		}
	}

	public void Dispose() => listener.Close();
}
