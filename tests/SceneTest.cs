/*
 * A base for scene tests. Every test resets the engine, builds the scene in a new temporary folder
 * against one server shared by the whole test run, and collects every log message into a list. The
 * helpers find controls by their text or kind, and advance frames after each action so the GUI has
 * drawn the result before the test checks it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The example's scene on a fresh data folder, with the server stand-in, started; controls are clicked by
// their text, as a player reads them.
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// Static, so the server starts once for the whole run and every test's scene uses its Url.
	/// </summary>
	static readonly TalvirioServer server = StartServer();
	/// <summary>
	/// The launcher's label puts one letter per line.
	/// </summary>
	protected const string Launcher = "A\nD\nM\nI\nN";
	protected readonly UILogic ui;
	protected readonly List<(string Message, LogType Type)> logs = new List<(string, LogType)>();

	protected SceneTest(string machine = "Classic")
	{
		EngineHost.Reset();
		// The handler is subscribed before the build, so messages logged while the scene builds
		// are captured too.
		Application.logMessageReceived += OnLog;
		ui = GameScene.Build(Directory.CreateTempSubdirectory().FullName, server.Url, machine);
		EngineHost.Frames(2);
	}

	/// <summary>
	/// The log event is static, so without unsubscribing, this test's list would keep growing with
	/// later tests' messages.
	/// </summary>
	public void Dispose() { Application.logMessageReceived -= OnLog; }

	void OnLog(string message, string stackTrace, LogType type) { logs.Add((message, type)); }

	static TalvirioServer StartServer()
	{
		var started = new TalvirioServer(TalvirioServer.FreePort(), Path.Combine(AppContext.BaseDirectory, "NetworkConfig.json"));
		started.Start();
		return started;
	}

	protected static User User { get { return UserManager.Instance.User; } }

	protected static bool Shows(string text) { return EngineHost.Controls.Any(c => c.Text == text); }

	protected static string TextAreas() { return string.Join("\n", EngineHost.Controls.Where(c => c.Kind == "TextArea").Select(c => c.Text)); }

	protected static void Click(string text)
	{
		int control = EngineHost.Controls.FindIndex(c => c.Text == text);
		Assert.True(control >= 0, "no control " + text);
		EngineHost.Click(control);
		// Two frames pass so the overlay has redrawn with the click's result before the next
		// lookup.
		EngineHost.Frames(2);
	}

	protected static void TypeText(string text)
	{
		// Goes to the first TextField; FindIndex gives -1 if there is none.
		EngineHost.TypeText(EngineHost.Controls.FindIndex(c => c.Kind == "TextField"), text);
		EngineHost.Frame();
	}

	protected static void Open(string page)
	{
		Click(Launcher);
		Click(page);
	}

	protected static void Tap(string name)
	{
		// Unlike SlotScene.Tap, this advances one frame after the click.
		GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
		EngineHost.Frame();
	}
}
