using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part of the game, and no more: starts the server stand-in, builds the scene, runs frames
/// and reads the host's commands from standard input, one a line: show, click N, type N TEXT, tap NAME,
/// open NAME [ARGS], wait SECONDS, quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var server = new TalvirioServer(TalvirioServer.FreePort(), Path.Combine(AppContext.BaseDirectory, "NetworkConfig.json"));
		server.Start();
		UILogic ui = GameScene.Build(Path.Combine(Path.GetTempPath(), "slot-game"), server.Url, args.Length > 0 ? args[0] : "Classic");
		EngineHost.Frames(2);
		Console.WriteLine("Commands: show, click N, type N TEXT, tap NAME, open NAME [ARGS], wait SECONDS, quit");

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line != "quit")
		{
			string[] words = line.Split(' ', 3);
			switch (words[0])
			{
				case "show":
					Show();
					continue;
				case "click":
					EngineHost.Click(int.Parse(words[1]));
					break;
				case "type":
					EngineHost.TypeText(int.Parse(words[1]), words.Length > 2 ? words[2] : string.Empty);
					break;
				case "tap":
					GameObject target = GameObject.Find(words[1]);
					if (target == null || target.GetComponent<tk2dUIItem>() == null)
					{
						Console.WriteLine("Nothing to tap named " + words[1]);
						continue;
					}
					target.GetComponent<tk2dUIItem>().SimulateClick();
					break;
				case "open":
					Open(ui, words[1], words.Length > 2 ? words[2].Split(' ') : new string[0]);
					break;
				case "wait":
					EngineHost.Seconds(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
					continue;
				default:
					Console.WriteLine("Unknown command: " + line);
					continue;
			}
			// The click or tap acts in the first frame; the second draws what it changed.
			EngineHost.Frames(2);
		}
		server.Stop();
	}

	/// <summary>
	/// Opens a dialog as the game's code that is not among these files would: made from its prefab,
	/// set up, then queued.
	/// </summary>
	private static void Open(UILogic ui, string name, string[] args)
	{
		DialogView dialog;
		switch (name)
		{
			case "TournamentResultsDialog":
				var results = ui.DialogManager.CreateDialog<TournamentResultsDialog>(name, "DialogPrefabs/");
				results.Init(int.Parse(args[0]), double.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture));
				dialog = results;
				break;
			case "VIPBecomeMemberDialog":
				var member = ui.DialogManager.CreateDialog<VIPBecomeMemberDialog>(name, "DialogPrefabs/");
				member.Init();
				dialog = member;
				break;
			case "VIPEducationDialog":
				var education = ui.DialogManager.CreateDialog<VIPEducationDialog>(name, "DialogPrefabs/");
				education.Init();
				dialog = education;
				break;
			default:
				Console.WriteLine("No dialog to open named " + name);
				return;
		}
		ui.DialogManager.Queue(dialog, false);
	}

	private static void Show()
	{
		for (int i = 0; i < EngineHost.Controls.Count; i++)
		{
			Console.WriteLine(i + " " + EngineHost.Controls[i].Kind + ": " + EngineHost.Controls[i].Text.Replace("\r\n", " ").Replace("\n", " "));
		}
		foreach (tk2dTextMesh text in EngineHost.FindAll<tk2dTextMesh>().Where(t => !string.IsNullOrEmpty(t.text)))
		{
			Console.WriteLine(text.name + ": " + text.text);
		}
	}
}
