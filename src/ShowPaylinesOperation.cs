using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.FastLineRenderer;
using Engine;
using UnityEngine;
using Action = System.Action;
using Random = UnityEngine.Random;

// Command used to cycle through and show each payline that was paid on the previous spin
public class ShowPaylinesOperation : MachineViewOperation
{
	private int m_cycleIndex;
	private readonly List<AnimatedEffect> m_animatingLines;
	private readonly List<AnimatedEffect> m_globalAnimations;
	private readonly double m_winRatio;
	private int m_cycleLoop;
	public bool ShowPaylineAnimations = true;

	// Constructor
	public ShowPaylinesOperation(SimpleMachineView view, List<Payline> paylines) : base(view)
	{
		// Running in the background lets the machine view skip the endless cycling loop below.
		RunInBackground = true;   // Background so that we can control skipping
		Skippable = true;         // Usually this command will be skippable
		SkipBlock = true;
		AllPaylines = paylines;
		m_animatingLines = new List<AnimatedEffect>();
		m_globalAnimations = new List<AnimatedEffect>();
		CycleWildsAndScatterWins = view.CycleWildsAndScatterWins;

		// Intialize a few local variables
		m_cycleIndex = -1;
		if (View.LastSpinResult.Spin != null)
		{
			// Calculate winnings ratio
			double winnings = View.LastSpinResult.Spin.GetCreditsAwarded();
			double bet = View.LastSpinResult.Spin.BetAmount;
			if (bet > 0.0)
			{
				// The ratio stays 0 when there is no spin or the bet is not positive, and then no
				// win message is chosen.
				m_winRatio = winnings / bet;
			}
		}
	}

	public List<Payline> AllPaylines { get; set; }

	// True if the command should cycle through both the wins and the paylines
	public bool CycleLines { get; set; }

	// How long to show each payline for, in seconds
	public float CycleTimeSeconds { get; set; }

	private bool CycleWildsAndScatterWins { get; set; }

	// How long to wait after showing all paylines at once, in seconds
	public float WaitSeconds { get; set; }

	// the tall symbol info that the current win will show on
	private TallSymbolVFX CurrentTallAnimatedSymbolVFX { get; set; }

	// Process the operation
	protected override IEnumerator Process()
	{
		// Get the winnings from the spin result and copy them to a list so that we can sort them without messing up the original
		var winnings = new List<Winning>(View.LastSpinResult.Spin.Result.Winnings);

		// Sort the winnings by payline index - doing this helps to ensure that when multiple paylines hit the
		// same symbols, the view does a better job of showing the right thing to the user.
		winnings.Sort((lineA, lineB) =>
			          {
				          WinningLine a = lineA as WinningLine;
				          if (a != null)
				          {
					          WinningLine b = lineB as WinningLine;
					          if (b != null)
					          {
						          return a.Payline.Index - b.Payline.Index;
					          }
					          return 1;
				          }
				          return -1;
			          });

		if (winnings.Count == 0)
		{
			yield break;
		}

		if (!View.AutomaticPaylineGeneration && View.Paylines == null)
		{
			Debug.LogError("No Paylines defined in machine view");
			yield break;
		}

		// Config can become null if the machine is switched mid-operation. This is checked again
		// inside the loop.
		if (Config == null)
		{
			yield break; // Sometimes we move to the next machine before we cycle through this operation all the way.
		}

		// Show all win animations based on config.
		ShowPaylineBoardDimmer(true);

		// SymbolCallOut 
		var symbolCalloutComponent = TryShowSymbolCallout(winnings);

		if (symbolCalloutComponent != null)
		{
			if (View.Machine.Config.SymbolCalloutDelay > 0)
			{
				yield return new WaitForSeconds(View.Machine.Config.SymbolCalloutDelay);
			}

			// The callout effects are removed before the regular win display, so the two don't
			// overlap.
			symbolCalloutComponent.DestroyVFXs();
			ClearAnimatingLines();
		}

		// Cycle through the wins or show all at once
		if (!CycleLines)
		{
			if (View.Paylines != null)
			{
				// Fade out all the paylines except the ones being used in the current spin
				View.Paylines.HideAllLines();
			}

			// Show all the wins at once, collecting all the info about the effects for cleanup afterwards
			foreach (Winning win in winnings)
			{
				if (View.AutomaticPaylineGeneration)
				{
					ShowAutomatedWinLine(win, true);
				}

				m_animatingLines.Add(ShowWin(win, m_cycleIndex));
			}

			yield return new WaitForSeconds(WaitSeconds);
		}
		else
		{
			// Pre-process the global animations so that they are persisted through the cycles
			if (!CycleWildsAndScatterWins)
			{
				BuildGlobalAnimations(winnings);
			}

			User user = UserManager.Instance.User;

			// This command is expected to be background skippable, so the cycling will be skipped manually by the machine view when needed.
			while (!IsDone)
			{
				if (View.Paylines != null)
				{
					View.Paylines.HideAllLines();
				}

				ClearAnimatingLines();

				if (Config == null)
				{
					yield break;
				}

				// Play the cycle line audio
				if (View.LineCycleAudio != null)
				{
					SlotsAudioManager.Instance.Play(View.LineCycleAudio, 1f, 0f, -1f);
				}

				// Only on loops after the first, with fewer than three wins the all-at-once step
				// is skipped, because it would just repeat the one or two lines shown one by one.
				// The first pass always starts with the all-at-once view.
				if (winnings.Count < 3 && m_cycleIndex == -1 && m_cycleLoop != 0)
				{
					// Skip the all at once if there are only 2 wins
					++m_cycleIndex;
				}

				// The first cycle introduces the reels, triggered by the initial payment making the machine playable
				if (m_cycleIndex == -1)
				{
					// Show the initial payment for all the wins
					foreach (var win in winnings)
					{
						if (View.AutomaticPaylineGeneration)
						{
							ShowAutomatedWinLine(win, true);
							m_animatingLines.Add(ShowWin(win, m_cycleIndex));
						}
						else
						{
							m_animatingLines.Add(ShowWin(win, m_cycleIndex));
						}
					}

					// set the centered text to be a random line from the win message section on the config
					if ((View.Machine.Config != null) && (View.Machine.Config.WinMessages != null))
					{
						// display the first SimpleWinMessage that is in the range of the win
						if (m_winRatio > 0.0)
						{
							foreach (WinMessageConfig winConfig in View.Machine.Config.WinMessages)
							{
								// Ranges are half-open and the first match wins. Example: with
								// ranges 0–5 and 5–10, a ratio of exactly 5 falls in the second. A
								// matching range with no messages still stops the search, and no
								// text is shown.
								if (m_winRatio >= winConfig.Minimum && m_winRatio < winConfig.Maximum)
								{
									if (winConfig.Messages != null && winConfig.Messages.Count > 0)
									{
										// Random.Range with int arguments excludes the maximum, so
										// every index is valid.
										string line = winConfig.Messages[Random.Range(0, winConfig.Messages.Count)];
										View.UpdatePaylineText(line);
									}

									break;
								}
							}
						}
					}
				}
				else
				{
					// Subsequent cycles show individual lines
					Winning win = winnings[m_cycleIndex%winnings.Count];
					if (win != null)
					{
						if (View.AutomaticPaylineGeneration)
						{
							ShowAutomatedWinLine(win, false);
							m_animatingLines.Add(ShowWin(win, m_cycleIndex));
						}
						else
						{
							// Add the animation to winning line list so that it can be cleared later
							AnimatedEffect animEffect = ShowWin(win, m_cycleIndex);
							m_animatingLines.Add(animEffect);

							// Update the text with the correct payline info
							Resource winning = win.Payout.GetScaledPayout(View.LastSpinResult.Spin.BetAmount, user, win.Multiplier, View.LastSpinResult.Spin.SpinOptions);
							View.UpdatePaylineText(string.Format("Line {0} Pays {1} {2}", animEffect.LineIndex + 1,
							                                     Util.CreditFormat(winning.Count, false, false, Util.DecimalFormat.NoDecimals), winning.Name));
						}
					}
				}

				// Wait for the configured amount of time for this line to cycle
				yield return new WaitForSeconds(CycleTimeSeconds);
				++m_cycleIndex;

				// Loop back to the first line if we've cycled through them all
				if (m_cycleIndex >= winnings.Count)
				{
					m_cycleIndex = -1;
					++m_cycleLoop;
				}
			}
		}
	}

	// creates and shows a symbol callout
	private SymbolCallOutComponent TryShowSymbolCallout(List<Winning> winnings)
	{
		string symbolName = View.Machine.Config.SymbolCallout;
		if (string.IsNullOrEmpty(symbolName)) return null;

		Symbol symbolToCallout = View.Machine.Config.Symbols.FirstOrDefault(s => s.Name.ToLower() == symbolName.ToLower());
		if (symbolToCallout == null)
		{
			Debug.LogError("Config defines SymbolCallout of " + symbolName + " but symbol doesnt exist on symbols tab");
			return null;
		}

		// check that the symbol callout symbol is actually in this machine 
		bool symbolInMachine = View.LastSpinResult.Spin.Result.MachineSymbols.FirstOrDefault(r => r.FirstOrDefault(s => s==symbolToCallout) != null) != null;
		if (!symbolInMachine)
		{
			return null;
		}

		foreach (Winning win in winnings)
		{
			m_animatingLines.Add(ShowWin(win, m_cycleIndex, symbolToCallout));
		}

		var symbolCalloutComponent = this.View.gameObject.GetComponent<SymbolCallOutComponent>();
		if (symbolCalloutComponent == null)
		{
			Debug.LogError("SymbolCallOut is used in the machine config but SymbolCallOutComponent is missing in the machine prefab");
			return null;
		}

		symbolCalloutComponent.PlaySymbolCallOutAudio();

		var symbolsToVFX = new List<SimpleSymbol>();

		// all symbols
		foreach (var animation in m_animatingLines)
		{
			foreach (SimpleSymbol symbol in animation.SymbolsModified)
			{
				if (!symbolsToVFX.Contains(symbol))
				{
					symbolsToVFX.Add(symbol);
				}
			}
		}

		symbolCalloutComponent.TrySpawnVFX(this.View, symbolsToVFX);

		return symbolCalloutComponent;
	}

	private void ShowAutomatedWinLine(Winning line, bool offsetLines)
	{
		if (ShowPaylineAnimations)
		{
			SlotConfig config = View.Root.GetSlotConfig();
			List<List<float>> lineColors = config.PaylineColorValues;
			var winLine = line as WinningLine;
			if (winLine != null)
			{
				Payline payline = winLine.Payline;
				// ensure the lines are offset slightly so that they cross
				float lineOffset = (!offsetLines) ? 0f : (float) payline.BucketIndex/payline.MaxBucketIndex;

				FastLineRenderer lineRenderer = View.PaylineRendererInstance;
				// Colours are reused by payline index. Example: payline 7 with 5 colours uses
				// entry 2. Each entry needs at least three floats (r, g, b).
				List<float> list = lineColors[payline.Index%lineColors.Count];
				var color = new Color(list[0], list[1], list[2]);
				var properties = new FastLineRendererProperties
				{
					LineJoin = FastLineRendererLineJoin.Round,
					Radius = View.PaylineWidth,
					Color = color,
					LineType = FastLineRendererLineSegmentType.None,
				};

				properties.SetLifeTime(1.0f, 0.75f);

				List<SimpleSymbol> winningSymbols = new List<SimpleSymbol>();
				// Masking without refading is used only to collect the symbols the line passes
				// through. The number collected decides where the drawn line stops.
				View.MaskSymbols(CreateWinMaskAndFadeNonWinningSymbols(line, false), s => { winningSymbols.Add(s);});

				List<Vector3> points = GetWinningLinePoints(winLine, winningSymbols);
				lineRenderer.AddLines(properties, points, p => { }, true, true);

				// One box is drawn per winning reel, starting at reel 0, so the winning symbols
				// are taken to be the leftmost reels of the payline.
				for (int reelIndex = 0; reelIndex < winningSymbols.Count; reelIndex++)
				{
					points = GetBoxPoints(winLine, reelIndex);
					lineRenderer.AddLines(properties, points, p => { }, true, true);
				}

				lineRenderer.Apply(false);
			}
		}
	}

	/// <summary>
	/// Points are read as separate segment pairs, so corners are repeated. The four pairs form a
	/// rectangle inset by the line width on every side.
	/// </summary>
	private List<Vector3> GetBoxPoints(WinningLine line, int reelIndex)
	{
		List<Vector3> points = new List<Vector3>();
		if (line == null)
		{
			return points;
		}
		SimpleSymbol symbolView = GetSymbolView(reelIndex, line);
		float symbolHalfWidth = GetSymbolHalfWidth() - View.PaylineWidth;
		float symbolHalfHeight = GetSymbolHeight()*0.5f - View.PaylineWidth;
		points.Add(symbolView.transform.TransformPoint(new Vector3(-symbolHalfWidth, symbolHalfHeight)));
		points.Add(symbolView.transform.TransformPoint(new Vector3(symbolHalfWidth, symbolHalfHeight)));
		points.Add(points[points.Count - 1]);
		points.Add(symbolView.transform.TransformPoint(new Vector3(symbolHalfWidth, -symbolHalfHeight)));
		points.Add(points[points.Count - 1]);
		points.Add(symbolView.transform.TransformPoint(new Vector3(-symbolHalfWidth, -symbolHalfHeight)));
		points.Add(points[points.Count - 1]);
		points.Add(points[0]);
		return points;
	}

	private List<Vector3> GetWinningLinePoints(WinningLine line, List<SimpleSymbol> winningSymbols)
	{
		List<Vector3> points = new List<Vector3>();
		if (line == null)
		{
			return points;
		}
		float symbolHalfWidth = GetSymbolHalfWidth() - View.PaylineWidth;
		// The line runs centre to centre across the payline. On winning reels, its ends are pulled
		// in by half a symbol width along the slope so they meet the box edges. Example: from
		// (0,0) to (2,1), the slope is 0.5, so with half-width 0.8 the line starts at (0.8, 0.4).
		bool includeWholeMask = winningSymbols.Count == line.Payline.Mask.Count;
		for (int i = 1; i < line.Payline.Mask.Count; i++)
		{
			Vector3 start = GetSymbolView(i - 1, line).transform.position;
			Vector3 end = GetSymbolView(i, line).transform.position;
			float rise = end.y - start.y;
			float run = end.x - start.x;
			// Reels stacked at the same x would divide by zero, so their slope is treated as flat.
			float slope = run == 0f ? 0f : rise/run;
			if (i <= winningSymbols.Count)
			{
				Vector3 segmentStart = new Vector3(start.x + symbolHalfWidth, start.y + slope*symbolHalfWidth);
				Vector3 segmentEnd = new Vector3(end.x - symbolHalfWidth, end.y - slope*symbolHalfWidth);
				if (i == winningSymbols.Count)
				{
					// The last winning segment ends at the symbol's centre, not at its box edge.
					segmentEnd = end;
				}
				points.Add(segmentStart);
				points.Add(segmentEnd);
			}
			else
			{
				points.Add(start);
				points.Add(end);
			}
		}
		// When the win stops short of the full payline, a stub of 0.75 half-widths is added to the
		// right of the last point.
		if (!includeWholeMask)
		{
			points.Add(points[points.Count - 1]);
			points.Add(points[points.Count - 1] + new Vector3(0.75f*symbolHalfWidth, 0f));
		}
		return points;
	}

	private float GetSymbolWidth()
	{
		// Assumption: all symbols are the same width (but they can have different heights)
		return View.Reels[0].GetSymbolWidth();
	}

	private float GetSymbolHeight()
	{
		// Assumption: all symbols are the same height (but they can have different widths)
		return View.Reels[0].GetSymbolHeight();
	}

	private float GetSymbolHalfWidth()
	{
		return GetSymbolWidth()*0.5f;
	}

	private void ClearAutomatedLines()
	{
		if (View.PaylineRendererInstance != null)
		{
			View.PaylineRendererInstance.Reset();
		}
	}

	private SimpleSymbol GetSymbolView(int reelIndex, WinningLine line)
	{
		// The row is the first true cell of the payline mask on that reel. The index is -1 if the
		// reel has no cell set.
		int symbolRow = line.Payline.Mask[reelIndex].IndexOf(true);
		return View.Reels[reelIndex].GetSymbolAtIndex(symbolRow);
	}

	protected override void OnSkippedOrCompleted()
	{
		// Clean up the symbol highlights
		ShowPaylineBoardDimmer(false);
		ClearAnimatingLines();
		View.UpdatePaylineText(string.Empty);

		// If we've skipped, clean up our global animations
		foreach (AnimatedEffect animation in m_globalAnimations)
		{
			animation.Reset();
		}
	}

	// Highlight the appropriate symbols and record the info and effects related to that highlighting
	private AnimatedEffect ShowWin(Winning win, int cycleIndex, Symbol onlySymbol = null)
	{
		MachineMask mask = CreateWinMaskAndFadeNonWinningSymbols(win);

		AnimatedEffect animation = new AnimatedEffect();

		// update the animation with any line info
		if (win is WinningLine)
		{
			var line = win as WinningLine;
			Payline payline = line.Payline;
			int paylineIndex = AllPaylines.IndexOf(payline);

			if (paylineIndex >= 0)
			{
				animation.LineIndex = paylineIndex;
				if (View.Paylines != null && ShowPaylineAnimations)
				{
					View.Paylines.ShowLine(paylineIndex);                 
				}
			}
		}

		View.MaskSymbols(mask, s =>
		{
			// Symbols whose GameObject is inactive are skipped, so they are neither hidden nor
			// tracked for Reset.
			if (!s.gameObject.activeSelf)
			{
				return;
			}

			// For a symbol callout, only copies of the callout symbol are animated. Other winning
			// symbols are still faded and masked.
			if (onlySymbol != null && s.Symbol != onlySymbol)
			{
				return;
			}

			animation.SymbolsModified.Add(s);
		    
			// When SuperSymbols is configured, symbols whose name contains "Super" keep their
			// static art active under the animation. Every other symbol is hidden so that only the
			// animated copy shows.
			if (Config.SuperSymbols == null || !s.Symbol.Name.Contains("Super"))
			{
				s.SetSymbolActive(false);
			}

			GameObject symbolGameObject = CreateAnimatedSymbol(s, s.transform.parent);
			if (symbolGameObject != null)
			{
				// set the stop symbol idle masks to the proper symbols being tinted by the mask that was previously set.
				var symbolAnimation = symbolGameObject.GetComponent<SymbolAnimation>();
				if (symbolAnimation != null)
				{
					symbolAnimation.SetMaskIdToReel(s.ReelIndex);
				}

				float offsetY = s.CalculateSymbolOffset(s.WeightedSymbol.TotalPieces, s.WeightedSymbol.SubPiecePosition);
				Vector3 position = s.transform.localPosition;
				position.y += offsetY;

				// CurrentTallAnimatedSymbolVFX is set by CreateAnimatedSymbol just above and used
				// once here. It must be cleared so that the next symbol does not pick up this tall
				// symbol's height. Here the tall YOffset replaces the sub-piece offset computed
				// above.
				if (CurrentTallAnimatedSymbolVFX != null)
				{
					position.y = CurrentTallAnimatedSymbolVFX.YOffset;
					CurrentTallAnimatedSymbolVFX = null;
				}

				symbolGameObject.transform.localPosition = position;

				animation.SpawnedObjects.Add(symbolGameObject);

				// wild main winner should have it's own effect but not wilds involved in one time win'
				if (s.Symbol.IsWild() && View.WildSymbolOverlayPrefab != null)
				{
					GameObject wildEffect = Util.InstantiateOnParent(View.WildSymbolOverlayPrefab, symbolGameObject.transform.parent);
					wildEffect.transform.position = s.transform.position;
					animation.SpawnedObjects.Add(wildEffect);
				}

				if (View.CycleTallSymbolMultiWinEffect)
				{
					var multiWinVFX = symbolGameObject.GetComponentInChildren<SpawnVFXScript>();
					if (multiWinVFX != null)
					{
						if (multiWinVFX.Effects.Count > 0)
						{
							// This VFX will use very the first VFX as a pattern to spawn the effect on the rest of the symbols
							float yOffset = multiWinVFX.Effects[0].transform.localPosition.y;

							if (s.WeightedSymbol.TotalPieces > 1)
							{
								// On the all-at-once pass (index -1), the first effect is moved
								// and one more is spawned per extra piece. Example: a 3-piece
								// symbol gets effects at the offsets for pieces 1, 2 and 3. On
								// single-line passes only the first effect is moved.
								if (cycleIndex == -1)
								{
									// At the beginning of the cycling through the symbols we loop through the the total amount of symbols spawning the VFX at starting height
									// After the effect is applied the script moves the VFX to this height so that it is progrommed and transfers to other symbols
									for (int i = 0; i < s.WeightedSymbol.TotalPieces; i++)
									{
										offsetY = s.CalculateSymbolOffset(s.WeightedSymbol.TotalPieces, i + 1);
										if (i == 0)
										{
											multiWinVFX.Effects[0].transform.localPosition = new Vector3(multiWinVFX.Effects[0].transform.localPosition.x, (yOffset - offsetY),
											                                                             multiWinVFX.Effects[0].transform.localPosition.z);
										}
										else
										{
											multiWinVFX.SpawnEffectAt(new Vector3(multiWinVFX.Effects[0].transform.localPosition.x, (yOffset - offsetY),
											                                      multiWinVFX.Effects[0].transform.localPosition.z));
										}
									}
								}
								else
								{
									offsetY = s.CalculateSymbolOffset(s.WeightedSymbol.TotalPieces, s.WeightedSymbol.SubPiecePosition);
									position = s.transform.localPosition;
									position.y += offsetY;

									multiWinVFX.Effects[0].transform.localPosition = new Vector3(multiWinVFX.Effects[0].transform.localPosition.x, (yOffset + position.y - offsetY),
									                                                             multiWinVFX.Effects[0].transform.localPosition.z);
								}
							}
						}
					}
				}
			}
		});
		return animation;
	}
	private void BuildGlobalAnimations(List<Winning> winnings)
	{
		foreach (Winning win in winnings)
		{
			if (win is WinningScatter)
			{
				m_globalAnimations.Add(ShowWin(win, m_cycleIndex));
			}
			else if (win is WinningLine)
			{
				MachineMask mask = CreateWinMaskAndFadeNonWinningSymbols(win);
				var wildAnimation = new AnimatedEffect();
				View.MaskSymbols(mask, s =>
				{
					if (!s.gameObject.activeSelf)
					{
						return;
					}
					// Only symbols whose Type is exactly "Wild" get a persistent effect; the rest
					// of the line is animated per cycle.
					if (s.Symbol.Type != "Wild")
					{
						return;
					}
					wildAnimation.SymbolsModified.Add(s);
					s.SetSymbolActive(false);
					GameObject symbolGameObject = CreateAnimatedSymbol(s, s.transform.parent);
					if (symbolGameObject != null)
					{
						// set the stop symbol idle masks to the proper symbols being tinted by the mask that was previously set.
						var symbolAnimation = symbolGameObject.GetComponent<SymbolAnimation>();
						if (symbolAnimation != null)
						{
							symbolAnimation.SetMaskIdToReel(s.ReelIndex);
						}
						float offsetY = s.CalculateSymbolOffset(s.WeightedSymbol.TotalPieces, s.WeightedSymbol.SubPiecePosition);
						var position = s.transform.localPosition;

						// Unlike ShowWin, the sub-piece offset is added on top of the tall YOffset
						// here.
						if (CurrentTallAnimatedSymbolVFX != null)
						{
							position.y = CurrentTallAnimatedSymbolVFX.YOffset;
							CurrentTallAnimatedSymbolVFX = null;
						}

						position.y += offsetY;
						symbolGameObject.transform.localPosition = position;
						wildAnimation.SpawnedObjects.Add(symbolGameObject);
						// wilds symbols involved in a win should have this on them
						if (s.Symbol.IsWild() && View.WildSymbolOverlayPrefab != null)
						{
							GameObject wildEffect = Util.InstantiateOnParent(View.WildSymbolOverlayPrefab, symbolGameObject.transform.parent);
							wildEffect.transform.position = s.transform.position;
							wildAnimation.SpawnedObjects.Add(wildEffect);
						}
					}
				});
				m_globalAnimations.Add(wildAnimation);
			}
		}
	}

	private MachineMask CreateWinMaskAndFadeNonWinningSymbols(Winning win, bool fadeNonWinningSymbols = true)
	{
		// Every symbol is faded first, and only the winning ones are tinted back to white below.
		// Each call therefore resets the highlight of any earlier win.
		View.FadeAllSymbols();
		var mask = new MachineMask();
		for (var i = 0; i < Config.ReelCount; i++)
		{
			ReelMask reelMask = new ReelMask();
			mask.Add(reelMask);
			for (var j = 0; j < Config.VisibleSymbolsPerReel; j++)
			{
				reelMask.Add(false);
			}
		}
		var symbolsWithPosition = new List<SimpleSymbol>();

		if (win is WinningLine)
		{
			WinningLine winningLine = win as WinningLine;
			Payout payout = winningLine.Payout;
			Payline payline = winningLine.Payline;
			List<SymbolWithPosition> winSymbols = winningLine.Symbols;

			// For unordered payouts, a payline cell counts only if a winning symbol with the same
			// name sits on that reel, so the matches can be on any reels.
			if (payout is UnorderedLinePayout)
			{
				for (var reelIndex = 0; reelIndex < Config.ReelCount; reelIndex++)
				{
					for (var symbolIndex = 0; symbolIndex < payline.Mask[reelIndex].Count; symbolIndex++)
					{
						// Only get the symbol if it is in this payline mask
						if (payline.Mask[reelIndex][symbolIndex])
						{
							SimpleSymbol symbolView = View.Reels[reelIndex].GetSymbolAtIndex(symbolIndex);

							// Check if this symbol (at this row) is at part of the win
							foreach (SymbolWithPosition winningSymbol in winSymbols)
							{
								// The symbol is winning
								if (winningSymbol.Symbol.Name == symbolView.Symbol.Name && winningSymbol.x == reelIndex)
								{
									mask[reelIndex][symbolIndex] = true;
									symbolsWithPosition.Add(symbolView);
									break; // break out of the symbol loop as soon as we find a match
								}
							}
						}
					}
				}
			}
			else
			{
				// Ordered payouts cover the first payout.Count reels of the payline, counted from
				// the left. The payline mask is copied as-is for those reels.
				for (var reelIndex = 0; reelIndex < payout.Count; reelIndex++)
				{
					for (var symbolIndex = 0; symbolIndex < payline.Mask[reelIndex].Count; symbolIndex++)
					{
						// Only get the symbol if it is in this payline mask
						if (payline.Mask[reelIndex][symbolIndex])
						{
							SimpleSymbol symbolView = View.Reels[reelIndex].GetSymbolAtIndex(symbolIndex);
							symbolsWithPosition.Add(symbolView);
						}
						mask[reelIndex][symbolIndex] = payline.Mask[reelIndex][symbolIndex];
					}
				}
			}
		}
		else if (win is WinningScatter)
		{
			WinningScatter winningScatter = win as WinningScatter;
			List<SymbolWithPosition> winningSymbols = winningScatter.Symbols;

			foreach (SymbolWithPosition target in winningSymbols)
			{
				// Scatter positions are x = reel and y = visible row, so they must fall within
				// ReelCount and VisibleSymbolsPerReel.
				mask[target.x][target.y] = true;
				SimpleSymbol symbol = View.Reels[target.x].GetSymbolAtIndex(target.y);
				symbolsWithPosition.Add(symbol);
			}
		}

		if (fadeNonWinningSymbols)
		{
			// Fade out the rest of the symbols (ok to call multiple times on the same symbol - the tween will automatically be killed/reset)
			foreach (SimpleSymbol symbol in symbolsWithPosition)
			{
				View.TintOverTime(symbol, Color.white, View.TintTweenTime);
			}
		}
		return mask;
	}

	private GameObject CreateAnimatedSymbol(SimpleSymbol simpleSymbol, Transform transform)
	{
		// Don't show the win animation for the sticky symbol if sticky symbols still active
		foreach (Buff buff in UserManager.Instance.User.BuffManager.ActiveBuffs)
		{
			StickySymbolBuff stickyBuff = buff as StickySymbolBuff;
			if (stickyBuff != null && !(stickyBuff is SuperStackSymbolBuff) && !(stickyBuff is SuperSymbolReplaceBuff))
			{
				if (stickyBuff.StuckSymbol.Name == simpleSymbol.Symbol.Name)
				{
					return null;
				}
			}
		}

		string name = View.Root.MachineName + "/Animations/VFX_Win_" + simpleSymbol.Symbol.ArtAsset.Replace("symbol_", string.Empty);

		// The tall-symbol info set here is read by the caller right after this returns.
		CurrentTallAnimatedSymbolVFX = TallSymbolValidVFX(simpleSymbol, transform);

		GameObject prefab;
		if (CurrentTallAnimatedSymbolVFX != null)
		{
			prefab = CurrentTallAnimatedSymbolVFX.Prefab;
			if (prefab != null)
			{
				// make sure the static version of the tall animated symbol is off
				var symbolAnimation = prefab.GetComponent<SymbolAnimation>();
				if (symbolAnimation != null && symbolAnimation._staticGameObject != null)
				{
					symbolAnimation._staticGameObject.SetActive(false);
				}
			}
		}
		else
		{
			prefab = View.LoadAsset<GameObject>(name);
		}

		GameObject animation;
		if (prefab == null)
		{
			// if they dont have a win animation it could be they are using the
			// new style of symbol art. This could be the GenericSymbolVFX
			if ((View is GenericMachine) && (View as GenericMachine).SymbolWinAnimation != null && simpleSymbol is GenericSymbol)
			{
				prefab = (View as GenericMachine).SymbolWinAnimation;

				animation = Util.InstantiateOnParent(prefab, transform);

				var symbolWinAnimation = animation.GetComponent<GenericSymbolVFX>();
				var collection = (simpleSymbol as GenericSymbol).GetCollection();

				symbolWinAnimation.SetSymbolSprite(collection, simpleSymbol.Symbol.ArtAsset);
			}
			else
			{
				Debug.LogError("Failed to find animated symbol: " + name);
				return null;
			}
		}
		else
		{
			animation = Util.InstantiateOnParent(prefab, transform);
		}

		if (animation != null && UserManager.Instance.GetExperiment("ForceStaticSymbols") > 0)
		{
			var animScript = animation.GetComponent<SymbolAnimation>();
			if (animScript != null)
			{
				animScript.MakeStatic();
			}
		}

		// force the sorting order of the symbols. This is so winning symbols are always on top of any other symbols that exist
		int sortingOrder = View.WinningSymbolSortOrderOverride;
		foreach (Renderer renderer in animation.GetComponentsInChildren<Renderer>())
		{
			renderer.sortingOrder = sortingOrder;
		}

		return animation;
	}

	// Immediately clean up and reset any animating lines & symbols
	private void ClearAnimatingLines()
	{
		ClearAutomatedLines();
		foreach (AnimatedEffect animation in m_animatingLines)
		{
			animation.Reset();
		}
		// restore cut off static symbols masked off by super symbols
		HideCutoffTallSymbols();
		m_animatingLines.Clear();
	}

	private void ShowPaylineBoardDimmer(bool visible)
	{
		if (View.PaylineBoardDimmer != null)
		{
			View.PaylineBoardDimmer.SetActive(visible);
		}
	}

	// Convenience class to store information abot animations that need cleaning up
	private class AnimatedEffect
	{
		public AnimatedEffect()
		{
			SymbolsModified = new List<SimpleSymbol>();
			SpawnedObjects = new List<GameObject>();
		}

		public List<SimpleSymbol> SymbolsModified { get; private set; }

		public List<GameObject> SpawnedObjects { get; private set; }

		public int LineIndex { get; set; }

		public void Reset()
		{
			// Clean up the symbol highlights
			foreach (var sym in SymbolsModified)
			{
				// Unity-destroyed objects compare equal to null, so symbols or objects removed by
				// a machine change are skipped.
				if (sym != null && sym.gameObject != null)
				{
					sym.SetSymbolActive(true);
				}
			}

			// Destroy the spawned objects
			foreach (var replacedObj in SpawnedObjects)
			{
				if (replacedObj != null)
				{
					UnityEngine.Object.Destroy(replacedObj);
				}
			}

			SymbolsModified.Clear();
			SpawnedObjects.Clear();
		}
	}

	public class TallSymbolVFX
	{
		public int StartIndex { get; set; }
		public int PiecesVisible { get; set; }
		public GameObject Prefab { get; set; }
		public float YOffset { get; set; }
	}

	private TallSymbolVFX TallSymbolValidVFX(SimpleSymbol simpleSymbol, Transform transform)
	{
		// check if this is the highest index
		int pieceCount = 0;
		int startIndex = -1;
		SimpleSymbol firstSymbol = null;
		// Counts how many visible rows on this reel hold the same tall symbol, starting from its
		// first visible row.
		for (var i = 0; i < View.Machine.Config.VisibleSymbolsPerReel; i++)
		{
			SimpleSymbol reelSymbol = View.Reels[simpleSymbol.ReelIndex].GetSymbolAtIndex(i);

			if (simpleSymbol.WeightedSymbol.TotalPieces > 0 && reelSymbol.Symbol.Name == simpleSymbol.Symbol.Name)
			{
				if (startIndex == -1)
				{
					startIndex = i;
					firstSymbol = reelSymbol;
				}
				// if tall symbols are adjacent
				if (firstSymbol != null && firstSymbol.SymbolName == reelSymbol.SymbolName)
				{
					pieceCount++;
				}
			}
		}

		// if this symbol is a tall symbol
		if (pieceCount > 0 && pieceCount < simpleSymbol.WeightedSymbol.TotalPieces)
		{
			string name = View.Root.MachineName + "/Animations/VFX_Tall_" + simpleSymbol.Symbol.ArtAsset.Replace("symbol_", string.Empty) + "_" + pieceCount;
			GameObject prefab = View.LoadAsset<GameObject>(name);

			if (prefab == null)
			{
				return null;
			}

			var startSymbol = View.Reels[simpleSymbol.ReelIndex].GetSymbolAtIndex(startIndex);
			return new TallSymbolVFX { StartIndex = startIndex, PiecesVisible = pieceCount, Prefab = prefab, YOffset = startSymbol.transform.localPosition.y };
		}

		return null;
	}

	private void HideCutoffTallSymbols()
	{
		foreach (SimpleReelView reelView in View.Reels)
		{
			int pieceCount = 0;
			int startIndex = -1;
			List<int> usedIndexes = new List<int>();
			SimpleSymbol firstSymbol = null;
			for (var i = 0; i < View.Machine.Config.VisibleSymbolsPerReel; i++)
			{
				SimpleSymbol reelSymbol = reelView.GetSymbolAtIndex(i);

				if (reelSymbol.WeightedSymbol.TotalPieces > 0)
				{
					if (startIndex == -1)
					{
						startIndex = i;
						firstSymbol = reelSymbol;
					}
					// if tall symbols are adjacent
					if (firstSymbol != null && firstSymbol.SymbolName == reelSymbol.SymbolName)
					{
						pieceCount++;
						usedIndexes.Add(i);
					}
				}
			}
			SimpleSymbol startingSymbol = reelView.GetSymbolAtIndex(startIndex);
			// if this symbol is a tall symbol
			if (startingSymbol != null && pieceCount > 0 && pieceCount < startingSymbol.WeightedSymbol.TotalPieces)
			{
				foreach (int ind in usedIndexes)
				{
					string name = View.Root.MachineName + "/Animations/VFX_Tall_" + startingSymbol.Symbol.ArtAsset.Replace("symbol_", string.Empty) + "_" + pieceCount;
					GameObject symbolObject = View.LoadAsset<GameObject>(name);
					if (symbolObject == null)
					{
						continue;
					}

					if (reelView.GetSymbolAtIndex(ind).SymbolName == startingSymbol.SymbolName)
					{
						var gen = startingSymbol as GenericSymbol;
						if (gen != null)
						{
							gen.SetOriginalSpriteSymbolVisibility(false);
						}
					}
				}
			}
		}
	}
}
