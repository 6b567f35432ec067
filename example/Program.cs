using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part of the game, and no more: starts the server stand-in, builds the scene, runs frames
/// and reads the host's commands from standard input, one a line: show, click N, type N TEXT, tap NAME,
/// wait SECONDS, quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var server = new TalvirioServer(TalvirioServer.FreePort(), Path.Combine(AppContext.BaseDirectory, "NetworkConfig.json"));
		server.Start();
		GameScene.Build(Path.Combine(Path.GetTempPath(), "slot-game"), server.Url, args.Length > 0 ? args[0] : "Classic");
		EngineHost.Frames(2);
		Console.WriteLine("Commands: show, click N, type N TEXT, tap NAME, wait SECONDS, quit");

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
