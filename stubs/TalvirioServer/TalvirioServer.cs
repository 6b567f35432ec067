// Stand-in for the game's server (not the real server): an HTTP listener on a loopback port the
// caller gives. GET NetworkConfig serves the JSON file it is given (500 when the file is missing);
// POST RocketIdentify answers with an id made from the device id, so the same device gets the same
// id, and a new session token; anything else gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class TalvirioServer
{
	readonly HttpListener listener = new HttpListener();
	readonly string configPath;

	public TalvirioServer(int port, string configPath)
	{
		this.configPath = configPath;
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
	}

	/// <summary>The address the client is given as its server URL.</summary>
	public string Url { get; private set; }

	/// <summary>A loopback port no one listens on now.</summary>
	public static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public void Start()
	{
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Close(); }

	async Task Serve()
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
				return; // stopped
			}
			int code = 404;
			string body = "Not found";
			string route = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
			if (route == "GET /NetworkConfig")
			{
				code = File.Exists(configPath) ? 200 : 500;
				body = code == 200 ? File.ReadAllText(configPath) : "No config file";
			}
			else if (route == "POST /RocketIdentify")
			{
				try
				{
					string deviceId = JsonDocument.Parse(new StreamReader(context.Request.InputStream).ReadToEnd())
						.RootElement.GetProperty("ids")[0].GetProperty("authData").GetProperty("networkId").GetString();
					string id = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(deviceId))).Substring(0, 24).ToLowerInvariant();
					code = 200;
					body = JsonSerializer.Serialize(new { id, sessionToken = Guid.NewGuid().ToString("N") });
				}
				catch (Exception ex)
				{
					code = 400;
					body = ex.Message;
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = code;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
