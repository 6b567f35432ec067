/*
 * Shows one spin of a slot machine and the displays that follow it. ShowSpin spins every reel,
 * waits SpinSeconds and stops each reel at its final position from the result. It waits until none
 * still spin, then queues operations for the symbols, a mystery reveal and the paylines.
 * QueueOperation feeds a single RunQueue coroutine that runs the operations in order, and
 * m_running keeps the started ones so Skip can end them along with the queued ones. The remaining
 * methods are helpers for tinting symbols, setting texts and loading assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.FastLineRenderer;
using Engine;
using UnityEngine;

/// <summary>
/// A machine's view: its reels, the payline display and the queue of operations that show a spin. The queue
/// runs its operations one after another, waiting for each unless it runs in the background.
/// </summary>
public class SimpleMachineView : SimpleMachineFeature
{
	private static readonly Color FADED = new Color(0.4f, 0.4f, 0.4f, 1f);

	public List<SimpleReelView> Reels = new List<SimpleReelView>();
	public SimplePaylines Paylines;
	public FastLineRenderer PaylineRendererInstance;
	public tk2dTextMesh PaylineText;
	public tk2dTextMesh FreespinCountText;
	public GameObject PaylineBoardDimmer;
	public GameObject WildSymbolOverlayPrefab;

	// Settings of the spin and of the win display
	public float ReelSpeed = 20f;
	public float SpinSeconds = 1f;
	public float[] ReelStopCurve = { -0.2f, -0.1f, 0f };
	public bool AutomaticPaylineGeneration;
	public bool CycleLines = true;
	public bool CycleWildsAndScatterWins;
	public bool CycleTallSymbolMultiWinEffect;
	public float CycleTimeSeconds = 2f;
	public float WaitSeconds = 2f;
	public float PaylineWidth = 0.05f;
	public float TintTweenTime = 0.25f;
	public int SymbolSortOrderOverride;
	public int WinningSymbolSortOrderOverride = 10;
	public string LineCycleAudio;

	private readonly List<MachineViewOperation> m_queue = new List<MachineViewOperation>();
	private readonly List<MachineViewOperation> m_running = new List<MachineViewOperation>();
	private bool m_runningQueue;

	public ISlotMachine Machine { get { return Root.Logic.CurrentMachine; } }

	public SimpleMachineRoot.SpinRecord LastSpinResult { get { return Root.LastSpinResult; } }

	// Spins the reels, stops them on the spin and queues what shows it
	public IEnumerator ShowSpin(Spin spin)
	{
		foreach (SimpleReelView reel in Reels)
		{
			reel.Spin(ReelSpeed);
		}
		yield return new WaitForSeconds(SpinSeconds);
		for (int i = 0; i < Reels.Count; i++)
		{
			// FinalPositions needs an entry for every reel, indexed the same way as Reels.
			Reels[i].StopAt(spin.Result.FinalPositions[i]);
		}
		while (Reels.Exists(r => r.IsSpinning))
		{
			yield return null;
		}

		QueueOperation(new SetAllSymbolsVisibleOperation(this));
		// Integer division picks the middle row: three visible symbols give index 1, four give
		// index 2.
		int middle = Machine.Config.VisibleSymbolsPerReel / 2;
		// The reveal is queued only when some mystery result differs from the symbol now in the
		// middle row of its reel. Result i is checked against Reels[i].
		if (spin.Result.MysteryReveal.ActualResults.Where((symbol, i) => Reels[i].GetSymbolAtIndex(middle).Symbol != symbol).Any())
		{
			QueueOperation(new ShowMysteryReveal(this, spin));
		}
		if (spin.Result.Winnings.Count > 0)
		{
			QueueOperation(new ShowPaylinesOperation(this, Machine.Config.Paylines) { CycleLines = CycleLines, CycleTimeSeconds = CycleTimeSeconds, WaitSeconds = WaitSeconds });
		}
	}

	public void QueueOperation(MachineViewOperation operation)
	{
		m_queue.Add(operation);
		// Only one RunQueue runs at a time; an operation added while it runs is picked up by that
		// loop.
		if (!m_runningQueue)
		{
			StartCoroutine(RunQueue());
		}
	}

	private IEnumerator RunQueue()
	{
		m_runningQueue = true;
		while (m_queue.Count > 0)
		{
			MachineViewOperation operation = m_queue[0];
			m_queue.RemoveAt(0);
			// An operation that is already complete, for example because Skip ended it, is dropped
			// without running.
			if (operation.IsDone)
			{
				continue;
			}
			m_running.Add(operation);
			StartCoroutine(operation.Run());
			// A background operation is only started here and the next one follows at once; any
			// other operation holds the queue until it is done.
			while (!operation.RunInBackground && !operation.IsDone)
			{
				yield return null;
			}
		}
		m_runningQueue = false;
	}

	// Ends the running and queued skippable operations up to the first SkipBlock one; says whether nothing is
	// left to run
	public bool Skip()
	{
		// Running operations come first, then queued ones in order. Example: with A and B
		// skippable and B marked SkipBlock, then C queued, A and B complete, C stays and the
		// result is false.
		foreach (MachineViewOperation operation in m_running.Concat(m_queue).Where(o => !o.IsDone).ToList())
		{
			if (operation.Skippable)
			{
				operation.Complete();
			}
			if (operation.SkipBlock)
			{
				break;
			}
		}
		m_running.RemoveAll(o => o.IsDone);
		m_queue.RemoveAll(o => o.IsDone);
		return m_running.Count == 0 && m_queue.Count == 0;
	}

	public void MaskSymbols(MachineMask mask, Action<SimpleSymbol> action)
	{
		for (int x = 0; x < mask.Count; x++)
		{
			for (int y = 0; y < mask[x].Count; y++)
			{
				if (mask[x][y])
				{
					action(Reels[x].GetSymbolAtIndex(y));
				}
			}
		}
	}

	public void FadeAllSymbols()
	{
		foreach (SimpleSymbol symbol in Reels.SelectMany(r => r.Symbols))
		{
			symbol.Tint(FADED, 0f);
		}
	}

	public void TintOverTime(SimpleSymbol symbol, Color color, float seconds)
	{
		symbol.Tint(color, seconds);
	}

	public void UpdatePaylineText(string text)
	{
		PaylineText.text = text;
	}

	public void UpdateFreespinCount(int count)
	{
		FreespinCountText.text = count.ToString();
	}

	public T LoadAsset<T>(string path) where T : UnityEngine.Object
	{
		return Resources.Load<T>(path);
	}
}
