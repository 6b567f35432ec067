/*
 * Tests for the Talvirio client: server config and experiment variants, a retried config load, the
 * local file cache's write schedule, and how a response status picks a response type. Each test
 * gets its own temporary data folder, records Unity log messages to wait on and assert, and resets
 * NetworkConfig's static state through reflection. Engine time is advanced with
 * EngineHost.Seconds. RunUntil pumps frames while real loopback sockets answer, either from a
 * TalvirioServer or from a raw TcpListener that sends a fixed reply or never replies.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Talvirio;
using Talvirio.Api;
using Talvirio.Api.Requests;
using Talvirio.Api.Responses;
using UnityEngine;
using Xunit;

public class TalvirioTests : IDisposable
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets its own folder.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "talvirio-" + Guid.NewGuid().ToString("N"));
	readonly List<string> logs = new List<string>();
	TcpListener raw;
	readonly ConcurrentQueue<TcpClient> accepted = new ConcurrentQueue<TcpClient>(); // held, so unanswered ones stay open

	public TalvirioTests()
	{
		EngineHost.Reset();
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		Application.logMessageReceived += OnLog;
		// NetworkConfig's state is static and would carry over between tests, so it is reset to
		// Uninitialized with default experiments.
		typeof(NetworkConfig).GetProperty("ConfigState").SetValue(null, NetworkConfig.State.Uninitialized);
		typeof(NetworkConfig).GetProperty("Experiments").SetValue(null, default(NetworkExperiments));
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		// raw stays null in tests that never call RawServer.
		raw?.Stop();
	}

	void OnLog(string message, string stackTrace, LogType type) { logs.Add(message); }

	// Runs frames while the network answers, for up to 15 real seconds.
	static void RunUntil(Func<bool> done)
	{
		// RunUntil gives up silently after 15 seconds, so a failed wait only shows up in the
		// assertions that follow. The 5 ms sleep gives the socket threads time to respond between
		// frames.
		for (var clock = Stopwatch.StartNew(); !done() && clock.Elapsed.TotalSeconds < 15; Thread.Sleep(5))
		{
			EngineHost.Frame();
		}
	}

	// A loopback server that answers every connection with the reply, or never when it is null.
	string RawServer(string reply)
	{
		// Port 0 lets the system choose a free port, which is read back at 217 to build the URL.
		raw = new TcpListener(IPAddress.Loopback, 0);
		raw.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client = await raw.AcceptTcpClientAsync();
				accepted.Enqueue(client);
				if (reply != null)
				{
					// The request is read once, up to 8192 bytes, and never checked before the
					// reply is sent.
					_ = await client.GetStream().ReadAsync(new byte[8192]);
					await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes(reply));
					client.Close();
				}
			}
		});
		return "http://127.0.0.1:" + ((IPEndPoint)raw.LocalEndpoint).Port + "/";
	}

	[Fact]
	public void TheServerConfigGivesEachExperimentItsVariantAndTheCacheBringsThemBack()
	{
		string config = Path.Combine(folder, "config.json");
		// Single quotes are swapped for double quotes to form the JSON. Shared appears in both
		// lists and is expected to be 2, so the Android list replaces the common entry on this
		// run.
		File.WriteAllText(config, ("{'fileVersion':3,'experiments':[{'name':'Split','type':'Split','value':4,'salt':'pepper'}," +
			"{'name':'Fixed','type':'Fixed','value':7},{'name':'Shared','type':'Fixed','value':1}," +
			"{'name':'White','type':'Fixed','value':5,'whiteList':['other']},{'name':'Black','type':'Fixed','value':5,'blackList':['slots']}]," +
			"'experimentsAndroid':[{'name':'Shared','type':'Fixed','value':2}]}").Replace('\'', '"'));
		var server = new TalvirioServer(TalvirioServer.FreePort(), config);
		server.Start();
		var settings = new TalvirioConfig { AppId = "slots", ServerUrl = server.Url };
		TalvirioCore.Init(settings);
		RunUntil(() => NetworkConfig.ConfigState == NetworkConfig.State.Initialized);

		Assert.Equal(NetworkConfig.State.Initialized, NetworkConfig.ConfigState);
		Assert.Equal(RocketNetwork.State.Authenticated, RocketNetwork.AuthenticationState);
		Assert.Equal(RocketNetwork.Id, TalvirioCore.Cache.Data.RocketId);
		// The Split variant is recomputed the client's way, as the hash of id, experiment name and
		// salt reduced modulo the value 4, so it is in 0..3.
		int split = (int)Util.ModBytes(Util.HashString(RocketNetwork.Id + "Split" + "pepper"), 4);
		// White allows only app "other" and Black blocks "slots", so both give 0 for this app, as
		// does an experiment the config never named.
		var expected = new[] { ("Split", split), ("Fixed", 7), ("Shared", 2), ("White", 0), ("Black", 0), ("Unknown", 0) };
		Assert.Equal(expected, expected.Select(e => (e.Item1, NetworkConfig.Experiments.GetVariant(e.Item1))));
		// Five entries are cached, so the Android Shared entry replaced the common one rather than
		// adding a sixth.
		Assert.Equal(5, TalvirioCore.Cache.Data.NetworkExperiments.Count);
		// Advancing 30 seconds lets the cache write its file before the simulated restart.
		EngineHost.Seconds(30);

		// The next start: the server now answers 500, and the cached variants stand.
		string installation = TalvirioCore.Cache.Data.InstallationId;
		// Once the config file is deleted the server answers 500, and the log message waited on at
		// 250 marks that answer.
		File.Delete(config);
		EngineHost.Reset();
		typeof(NetworkConfig).GetProperty("ConfigState").SetValue(null, NetworkConfig.State.Uninitialized);
		typeof(NetworkConfig).GetProperty("Experiments").SetValue(null, default(NetworkExperiments));
		TalvirioCore.Init(settings);
		RunUntil(() => logs.Contains("500 No config file"));
		server.Stop();

		Assert.Equal(NetworkConfig.State.Uninitialized, NetworkConfig.ConfigState);
		Assert.Equal(expected, expected.Select(e => (e.Item1, NetworkConfig.Experiments.GetVariant(e.Item1))));
		Assert.Equal(installation, TalvirioCore.Cache.Data.InstallationId);
	}

	[Fact]
	public void AConfigLoadWithNoAnswerInTimeIsSentAgain()
	{
		TalvirioCore.Init(new TalvirioConfig { AppId = "slots", ServerUrl = RawServer(null) });
		// A second "Loading Config" message means the first load timed out and was sent again.
		RunUntil(() => logs.Count(l => l.EndsWith("Loading Config")) == 2);

		Assert.Contains("[Talvirio] Load timed out, retrying...", logs);
		Assert.Equal(NetworkConfig.State.Initializing, NetworkConfig.ConfigState);
		RunUntil(() => accepted.Count == 4);
		Assert.Equal(4, accepted.Count); // identify and config, each twice
	}

	[Fact]
	public void TheCacheWritesAChangeOnTheNextTickAndStopsAfterFourFailedWrites()
	{
		var cache = new LocalFileCache();
		cache.UpdateConfigVersion(3);
		EngineHost.Seconds(31);
		// A new LocalFileCache reads the file from disk, so this proves the change was written
		// after the tick.
		Assert.Equal(3, new LocalFileCache().Data.ConfigVersion);

		cache.UpdateNetworkData(NetworkGameData.Copy(new RocketSaveRequest { TotalSpend = 9.99f, VipTier = 2, Level = 12 }));
		EngineHost.Seconds(31);
		Assert.Equal(12, new LocalFileCache().Data.NetworkData.Level);

		File.Delete(TalvirioConfig.LocalFileCachePath);
		cache.UpdateConfigVersion(3);
		cache.UpdateNetworkData(new NetworkGameData { TotalSpend = 9.99f, VipTier = 2, Level = 12 });
		EngineHost.Seconds(31);
		// The same values are set again after the file is deleted, and no file comes back, so a
		// write happens only when the data changes.
		Assert.False(File.Exists(TalvirioConfig.LocalFileCachePath));

		Application.persistentDataPath = Path.Combine(folder, "missing");
		cache.UpdateConfigVersion(4);
		// Pointing persistence at a folder that doesn't exist makes every write fail, and 4 × 30 +
		// 1 seconds covers four failed attempts. Creating the folder afterwards and waiting
		// another 60 seconds still writes nothing.
		EngineHost.Seconds(4 * 30 + 1);
		Directory.CreateDirectory(Application.persistentDataPath);
		EngineHost.Seconds(60);
		Assert.False(File.Exists(TalvirioConfig.LocalFileCachePath));
	}

	[Theory]
	[InlineData("200 OK", "{\"id\":\"r1\"}", typeof(RocketGetRequest), typeof(RocketNetworkResponse))]
	[InlineData("204 No Content", "", typeof(SubmitEmailAddressRequest), typeof(NoContentResponse))]
	[InlineData("200 OK", "fine", typeof(SubmitEmailAddressRequest), typeof(ErrorResponse))]
	[InlineData("503 Unavailable", "busy", typeof(RocketGetRequest), typeof(ErrorResponse))]
	public void TheStatusCodePicksTheResponseTypeFromTheRequestsMap(string status, string body, Type request, Type expected)
	{
		// Content-Length can use body.Length because every body here is ASCII.
		string url = RawServer("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
		var responses = (Dictionary<int, Type>)request.GetField("Responses").GetValue(null);
		ITalvirioResponse answer = null;
		// All three handler callbacks set answer, so any outcome ends the wait at 308.
		new TalvirioApi(url).Send(new TalvirioStandardWrapper(TalvirioVerb.GET, (ITalvirioRequest)Activator.CreateInstance(request), responses, false, 5),
			new TalvirioHandler(r => answer = r, e => answer = e, e => answer = e));
		RunUntil(() => answer != null);

		Assert.IsType(expected, answer);
		if (answer is ErrorResponse error)
		{
			// The error keeps the numeric status and the raw body, so "503 busy" and "200 fine"
			// both come back unchanged.
			Assert.Equal(int.Parse(status.Substring(0, 3)) + " " + body, error.Code + " " + error.Error);
		}
	}
}
