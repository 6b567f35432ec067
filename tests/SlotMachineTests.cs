using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine;
using UnityEngine;
using Xunit;

// A scene as the program builds it: a fresh user and a GenericMachineRoot started on the engine stand-in.
static class SlotScene
{
	public static GenericMachineRoot Start(string machine, Action<GameObject> setup = null)
	{
		EngineHost.Reset();
		// A new temporary folder per scene means the Load below starts a fresh user, with 10000
		// credits in the tests here.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		UserManager.Instance.Load();
		// Audio stops, so tests that read Playing see only what this scene starts.
		SlotsAudioManager.Instance.Stop();
		var go = new GameObject("Machine");
		go.AddComponent<GenericMachineRoot>().MachineName = machine;
		if (setup != null)
		{
			setup(go);
		}
		EngineHost.Frame();
		return go.GetComponent<GenericMachineRoot>();
	}

	// A machine whose symbols win with the GenericSymbolVFX animation the machine view loads.
	public static GenericMachineRoot StartWithWinAnimation(string machine)
	{
		return Start(machine, go =>
		{
			var animation = new GameObject("SymbolWinAnimation");
			animation.AddComponent<GenericSymbolVFX>();
			animation.AddComponent<tk2dSprite>();
			EngineHost.RegisterResource("SymbolWinAnimation", animation);
		});
	}

	public static GenericMachine AddSecondary(GameObject root)
	{
		var view = GenericMachineRoot.AddChild(root, "Secondary").AddComponent<GenericMachine>();
		root.GetComponent<GenericMachineRoot>().SecondaryMachines.Add(new SimpleMachineRoot.SecondaryMachine { View = view });
		return view;
	}

	public static void Tap(string name)
	{
		// No frame is advanced, so callers can check what the tap changes at once, such as the
		// cleared win text.
		GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
	}

	public static SimpleSymbol Symbol(SimpleMachineRoot root, int reel, int row)
	{
		// The row counts down from the top of the reel's visible window.
		return root.MainMachineView.Reels[reel].GetSymbolAtIndex(row);
	}
}

public class SlotMachineTests
{
	public SlotMachineTests() { EngineHost.Reset(); }

	[Fact]
	public void ASpinStopsOnItsPositionsPaysAndCyclesItsWinningLines()
	{
		var root = SlotScene.Start("Classic");
		User user = UserManager.Instance.User;
		// All symbols start hidden, so the renderer check further down shows the spin has made
		// them visible again.
		root.MainMachineView.Reels.ForEach(r => r.SetAllVisibleSymbolsActive(false));
		SlotLogic.OverwriteSeed(61); // Cherry x3 on paylines 1 and 5: 4 times the bet
		SlotScene.Tap("SpinButton");

		var texts = new List<(float Time, string Text)>();
		// The loop records each new non-empty text until three are seen, or gives up at 20 s of
		// game time.
		while (texts.Count < 3 && Time.time < 20)
		{
			EngineHost.Frame();
			string text = root.MainMachineView.PaylineText.text;
			if (!string.IsNullOrEmpty(text) && (texts.Count == 0 || texts.Last().Text != text))
			{
				texts.Add((Time.time, text));
			}
		}
		Assert.Equal(new[] { "Big win!", "Line 1 Pays 200 Credits", "Line 5 Pays 200 Credits" }, texts.Select(t => t.Text));
		Assert.InRange(texts[2].Time - texts[1].Time, 1.95f, 2.05f);
		Assert.InRange(texts[1].Time - texts[0].Time, 1.95f, 2.05f);

		Spin spin = root.LastSpinResult.Spin;
		for (int reel = 0; reel < 5; reel++)
		{
			for (int row = 0; row < 3; row++)
			{
				Symbol shown = SlotScene.Symbol(root, reel, row).Symbol;
				// Reel strips hold 10 positions, so the row wraps: a stop at 9 shows index 1 on
				// row 2.
				Assert.Same(root.GetSlotConfig().Layout[reel][(spin.Result.FinalPositions[reel] + row) % 10].Symbol, shown);
				Assert.Same(spin.Result.MachineSymbols[reel][row], shown);
			}
		}
		EngineHost.Seconds(0.5f);
		Color faded = SlotScene.Symbol(root, 0, 1).GetComponent<tk2dSprite>().color;
		Assert.True(faded.r < 0.5f); // payline 1 only
		Assert.Equal(Color.white, SlotScene.Symbol(root, 0, 2).GetComponent<tk2dSprite>().color); // payline 5
		Assert.Equal(faded, SlotScene.Symbol(root, 4, 0).GetComponent<tk2dSprite>().color);
		Assert.True(SlotScene.Symbol(root, 4, 0).GetComponent<MeshRenderer>().enabled);
		Assert.Equal(new[] { false, false, false, false, true }, root.MainMachineView.Paylines.Lines.Select(l => l.activeSelf));

		// The bet is 100, and two lines each pay 200 (4 times the bet in total), giving 10300.
		Assert.Equal(10000 - 100 + 400, user.Credits);
		Assert.Equal(1, user.Stats.SpinCount);
		Assert.Equal(1, user.GetResource("Classic_SpinCount").Count);

		SlotScene.Tap("SpinButton");
		Assert.Equal("", root.MainMachineView.PaylineText.text);
		Assert.True(root.MainMachineView.Reels[0].IsSpinning);
	}

	[Fact]
	public void ASpinTheUserCannotPayDoesNotStart()
	{
		var root = SlotScene.Start("Classic");
		// 50 is below the bet of 100, so nothing spins and neither the credits nor the spin count
		// change.
		UserManager.Instance.User.SetResource("Credits", 50);
		SlotScene.Tap("SpinButton");
		EngineHost.Frame();
		Assert.False(root.MainMachineView.Reels[0].IsSpinning);
		Assert.Equal(50, UserManager.Instance.User.Credits);
		Assert.Equal(0, UserManager.Instance.User.Stats.SpinCount);
	}

	[Fact]
	public void WithAutomaticPaylinesTheRendererGetsEachPaylineAndOneBoxPerWinningReel()
	{
		var root = SlotScene.Start("Classic");
		root.MainMachineView.AutomaticPaylineGeneration = true;
		SlotLogic.OverwriteSeed(61);
		SlotScene.Tap("SpinButton");
		EngineHost.Seconds(2);

		// per win: the payline across 5 reels, stopping short after 3 (10 points), then 3 boxes (8 points each)
		Assert.Equal(new[] { 10, 8, 8, 8, 10, 8, 8, 8 }, root.MainMachineView.PaylineRendererInstance.Lines.Select(l => l.Count));
	}

	[Fact]
	public void TwoSpinsFromOneSeedStopOnTheSamePositions()
	{
		var root = SlotScene.Start("Classic");
		var stops = new List<string>();
		for (int i = 0; i < 2; i++)
		{
			SlotLogic.OverwriteSeed(7);
			SlotScene.Tap("SpinButton");
			EngineHost.Seconds(3);
			// Comparing both the final positions and every shown symbol name checks that the seed
			// fixes what is displayed, not only the result.
			stops.Add(string.Join(",", root.LastSpinResult.Spin.Result.FinalPositions) + " " + string.Join(",", root.MainMachineView.Reels.SelectMany(r => r.Symbols).Select(s => s.SymbolName)));
		}
		Assert.Equal(stops[0], stops[1]);
	}

	[Fact]
	public void ScatterWinsKeepTheirEffectsWhileTheLinesCycle()
	{
		var root = SlotScene.StartWithWinAnimation("Classic");
		SlotLogic.OverwriteSeed(84); // Cherry x3 on payline 2 and 3 Star scatters
		SlotScene.Tap("SpinButton");
		while (root.MainMachineView.PaylineText.text != "Line 2 Pays 200 Credits" && Time.time < 20)
		{
			EngineHost.Frame();
		}
		EngineHost.Frame();

		var effects = root.GetComponentsInChildren<GenericSymbolVFX>().Select(v => v.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(3, effects.Count(e => e == "symbol_star"));
	}

	[Fact]
	public void ASingleWinShowsOneSetOfEffectsHoweverLongItCycles()
	{
		var root = SlotScene.StartWithWinAnimation("Classic");
		SlotLogic.OverwriteSeed(10); // Cherry x3 on payline 1, the only win
		SlotScene.Tap("SpinButton");
		// Twelve seconds cover many rounds of the cycle, yet the effect count stays at the three
		// winning symbols.
		EngineHost.Seconds(12);
		Assert.Equal(3, root.GetComponentsInChildren<GenericSymbolVFX>().Length);
	}
}
